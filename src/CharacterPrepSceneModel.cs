
/// <summary>
/// Scene model holding a mission id, a character group and a multiplier, which default to -1, -1
/// and 1.0.
/// </summary>
public class CharacterPrepSceneModel : SceneModel
{
    public int missionId = -1;
    public int multiplierCharacterGroup = -1;
    public float multiplier = 1.0f;


}
