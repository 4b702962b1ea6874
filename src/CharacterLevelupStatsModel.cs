/*
 * Scene model carrying a character's name and its start and end level, melee, ranged and HP
 * values, plus optional overrides for the scene to return to.
 */
using UnityEngine;

public class CharacterLevelupStatsModel : SceneModel
{
    public string charName = string.Empty;
    public int startLevel;
    public int endLevel;
    public int startMeleeDmg;
    public int endMeleeDmg;
    public int startRangedDmg;
    public int endRangedDmg;
    public int startHp;
    public int endHp;

    public SceneRegistry.Scene popSceneOverride = SceneRegistry.Scene._NULL;
    public SceneModel popSceneModelOverride = null;
}
