/// <summary>
/// Where the turntable camera stands, one per turntable scene. Scenes store the value as a
/// number, so the order must stay.
/// </summary>
public enum TurntableCameraLocationId
{
	MainMenu,
	CharacterPrep,
	CharacterDetail,
	GearDetail,
}
