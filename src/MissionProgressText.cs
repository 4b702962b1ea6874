/*
 * Formats an objective's progress as text, using the player stat tracker's completed and target
 * values, and caches the UILabel on the same GameObject when it starts.
 */
using UnityEngine;

public class MissionProgressText : MonoBehaviour {

	public MiniGameManager mgr;
	public PlayerStatTracker playerStats;

	UILabel label;
	string connector = " needed for star: ";
	string completed = "All stars earned";
	string empty = string.Empty;
	
	// Use this for initialization
	void Start () {
		label = GetComponent<UILabel>();
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	string TextForObjectiveType(ThriftProtocol.ObjectiveType type) {
		// Counter line comes first, e.g. completed 3 and target 10 give "3 / 10\n", and melee
		// kills then yield "3 / 10\nMelee Kills".
		string progIndicator = playerStats.objectiveCompleteValue + " / " + playerStats.valueForObjective + "\n";
		switch (type) {
			case ThriftProtocol.ObjectiveType.MeleeKills:
				progIndicator += "Melee Kills";
				break;
			case ThriftProtocol.ObjectiveType.SparksCollected:
				progIndicator += "Sparks";
				break;
			case ThriftProtocol.ObjectiveType.TotalKills:
				progIndicator += "Kills";
				break;
			case ThriftProtocol.ObjectiveType.RangedKills:
				progIndicator += "Ranged Kills";
				break;
			case ThriftProtocol.ObjectiveType.LevelScore:
				progIndicator += "Level Score";
				break;
			case ThriftProtocol.ObjectiveType.Survive:
				// Assigns rather than appends, so Survive shows no counter.
				progIndicator = "Survive";
				break;
			default:
				// Unrecognised types also drop the counter and log an error.
				progIndicator = "UNKNOWN OBJECTIVE";
				Debug.LogError("Unknown objective type encountered");
				break;
		}
		return progIndicator;
	} 
}
