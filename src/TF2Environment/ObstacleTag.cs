namespace TF2Environment {
	/// <summary>
	/// Kinds of obstacle group; a track piece asks for groups whose tags it allows.
	/// </summary>
	public enum ObstacleTag {
		Baseline
	}
}
