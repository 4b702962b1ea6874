/*
 * Samples obstacle groups from a factory at a fixed interval for gatherTime seconds, then scans
 * the collected history for runs of the same group back to back.
 */
using UnityEngine;
using System.Collections;

public class ObstacleFactoryTester : MonoBehaviour
{
	public TF2Environment.ObstacleFactory factory;
	
	public int historyPerSegment;
	public float gatherTime;
	public float invokeTime;
	
	public System.Collections.Generic.List<TF2Environment.ObstacleTag> testTags;
	
	public System.Collections.Generic.List<TF2Environment.ObstacleGroup> history = new System.Collections.Generic.List<TF2Environment.ObstacleGroup>();
	
	void Start()
	{
		InvokeRepeating("GatherHistory", 1.0f, invokeTime);
		
		StartCoroutine(StopInvokesAfterSeconds());
	}
	
	IEnumerator StopInvokesAfterSeconds()
	{
		yield return new WaitForSeconds(gatherTime);
		// Stops every repeating invoke on this component, not only GatherHistory.
		CancelInvoke();
		ScanHistoryForRepeats();
	}
	
	public void GatherHistory()
	{
		for (int i = 0; i < historyPerSegment; i++)
		{
			TF2Environment.ObstacleGroup selected = factory.GetObstacleGroupForTags(testTags);
			if (selected != null)
				history.Add(selected);
		}
	}
	
	public void ScanHistoryForRepeats ()
	{
		Debug.Log("Starting scan");
		
		for (int i = 0; i < history.Count; ++i)
		{
			// Entries whose first tag is Baseline never start a run but can extend one. Keys A, A,
			// A, B log a run of 3 at index 0, and the index jumps so scanning resumes at B.
			if (history[i].tags[0] != TF2Environment.ObstacleTag.Baseline)
			{
				int n = 1;
				while (i + n < history.Count)
				{
					if (history[i + n].CacheKey() == history[i].CacheKey())
					{
						n++;
					}
					else
					{
						break;
					}
				}
				
				if (n > 1)
				{
					Debug.LogError("Series found at " + i + " with a count of " + n + " and prefab " + history[i].CacheKey());
					i += n - 1;
				}
				
			}
		}
		
		Debug.Log("Scan complete");
	}

}
