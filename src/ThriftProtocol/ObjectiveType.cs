/*
 * Names seven objective kinds, numbered one to seven explicitly.
 */
namespace ThriftProtocol
{
  public enum ObjectiveType
  {
    TotalKills = 1,
    MeleeKills = 2,
    RangedKills = 3,
    SparksCollected = 4,
    Survive = 5,
    SurviveLimit = 6,
    LevelScore = 7,
  }
}
