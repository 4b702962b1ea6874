using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TF2Environment;

/// <summary>
/// Streams the endless track. The run goes along +z from the start exit; pieces are added from the
/// current environment until the track reaches farHorizon past the run distance, dressed with
/// obstacle groups, and handed back to the pools once they lie keepBehind behind it.
/// </summary>
public class PathManager : MonoBehaviour
{
	public static PathManager instance;

	public EnvironmentSystem environment;
	public SegmentExit startExit;
	public EmergencySpawnGenerator emergencySpawnGenerator;
	public float farHorizon = 300f;
	public float keepBehind = 60f;
	/// <summary>
	/// How far ahead of the runner emergency spawn points are made.
	/// </summary>
	public float emergencySpawnDistance = 30f;

	[HideInInspector]
	public float runDistance;

	List<Segment> segments = new List<Segment>();
	Dictionary<Segment, List<ObstacleGroup>> dressing = new Dictionary<Segment, List<ObstacleGroup>>();
	List<EnemySpawnPoint> emergencyPoints = new List<EnemySpawnPoint>();

	void Awake()
	{
		instance = this;
		environment.path = this;
	}

	/// <summary>
	/// Waits one frame so the environment system has made its environments.
	/// </summary>
	IEnumerator Start()
	{
		yield return null;
		if (CameraManager.instance != null) {
			environment.gameCam = CameraManager.instance.GetCameraComponent();
			environment.LoadCurrentEnvironmentRenderSettings();
		}
		Extend();
	}

	void OnDestroy()
	{
		if (instance == this) {
			instance = null;
		}
	}

	public void Run(float forwardDistance)
	{
		runDistance += forwardDistance;
		Extend();
		Recycle();
	}

	public Place PlaceForDistance(float distance)
	{
		return new Place(startExit.transform.position + Vector3.forward * distance, Quaternion.identity);
	}

	public List<EnemySpawnPoint> AllUnusedSpawnPoints()
	{
		List<EnemySpawnPoint> unused = new List<EnemySpawnPoint>();
		foreach (Segment segment in segments) {
			foreach (EnemySpawnPoint point in segment.GetComponentsInChildren<EnemySpawnPoint>()) {
				if (!point.Used()) {
					unused.Add(point);
				}
			}
		}
		return unused;
	}

	/// <summary>
	/// Adds spawn points emergencySpawnDistance ahead of the runner; they go with their piece.
	/// </summary>
	public List<EnemySpawnPoint> CreateEmergencySpawnPoints()
	{
		if (emergencySpawnGenerator == null || segments.Count == 0) {
			return new List<EnemySpawnPoint>();
		}
		float minZ = PlaceForDistance(runDistance).position.z + emergencySpawnDistance;
		List<EnemySpawnPoint> points = emergencySpawnGenerator.AddSpawnPoints(segments[0], minZ);
		emergencyPoints.AddRange(points);
		return points;
	}

	void Extend()
	{
		SegmentExit exit = segments.Count > 0 ? segments[segments.Count - 1].exit : startExit;
		float horizonZ = PlaceForDistance(runDistance + farHorizon).position.z;
		while (exit.transform.position.z < horizonZ) {
			Segment segment = environment.GetPathSegment(exit);
			if (segment == null) {
				return;
			}
			segment.transform.parent = transform;
			segments.Add(segment);
			Dress(segment);
			if (segment.exit.transform.position.z <= exit.transform.position.z) {
				Debug.LogError(segment.name + " does not advance the track");
				return;
			}
			exit = segment.exit;
		}
	}

	void Dress(Segment segment)
	{
		List<ObstacleGroup> groups = new List<ObstacleGroup>();
		foreach (Transform slot in segment.obstacleSlots) {
			ObstacleGroup group = environment.GetObstacleGroupForTags(segment.obstacleTags);
			if (group != null) {
				Utilities.ReparentTransformWRT(slot, group.transform);
				groups.Add(group);
			}
		}
		dressing[segment] = groups;
		foreach (EnemySpawnPoint point in segment.GetComponentsInChildren<EnemySpawnPoint>()) {
			point.Initialize();
		}
	}

	void Recycle()
	{
		float behindZ = PlaceForDistance(runDistance - keepBehind).position.z;
		while (segments.Count > 1 && segments[0].exit.transform.position.z < behindZ) {
			Segment segment = segments[0];
			segments.RemoveAt(0);
			foreach (ObstacleGroup group in dressing[segment]) {
				environment.ReleaseObstacleGroup(group);
			}
			dressing.Remove(segment);
			// Emergency points are made per use; the ones left on a passed piece are dropped.
			for (int i = emergencyPoints.Count - 1; i >= 0; i--) {
				if (emergencyPoints[i] == null || emergencyPoints[i].transform.parent == segment.transform) {
					if (emergencyPoints[i] != null) {
						Destroy(emergencyPoints[i].gameObject);
					}
					emergencyPoints.RemoveAt(i);
				}
			}
			environment.ReleasePathSegment(segment);
		}
	}
}
