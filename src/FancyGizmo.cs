using UnityEngine;

/// <summary>
/// Subclasses implement RecordHistory. It is called about every historyInterval seconds while
/// showHistory is set.
/// </summary>
public abstract class FancyGizmo : MonoBehaviour {
	
	//special gizmo properties
	
	// the position offset for displaying gizmos
	public Vector3 positionOffset;
	// boolean indicating whether this gizmo displays history
	public bool showHistory;
	
	//general gizmo properties
	
	// the color of the gizmo
	public Color color = Color.yellow;
	
	//history gizmo properties
	
	// the max number of history entries to store
	public int maxHistory = 10;
	// the amount of time (in seconds) between each history entry
	public float historyInterval = 0.1f;
	// the color to fade history gizmos to
	public Color historyFalloffColor = Color.black;
	
	// timer
	private float timer = 0.0f;
	
	void Update() {
		timer += Time.deltaTime;
		if (showHistory && timer >= historyInterval) {
			// Resetting to zero drops leftover time. With an interval of 0.1 and 0.033 s frames,
			// entries land about every 0.13 s.
			timer = 0;
			RecordHistory();
		}
	}
	
	protected abstract void RecordHistory();
}
