/// <summary>
/// The easing curve of a timed move.
/// </summary>
public enum TweenMethod
{
	Linear,
	EaseIn,
	EaseOut
}
