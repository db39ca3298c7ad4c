/*
 * Follows a racer round TrackManager's waypoint loop. On each Update, coming within _reachDistance
 * of the target adds one to Progress and moves the target to the next waypoint; reaching waypoint
 * 0 adds a lap, and the racer finishes once LapNumber passes Laps. Respawn puts the racer back on
 * the last waypoint passed, at rest.
 */
using UnityEngine;

public class WaypointsTracker : MonoBehaviour
{
	[SerializeField] private float _reachDistance = 3f;

	private int _targetIndex = 1;

	public Transform Trns { get; private set; }
	public Rigidbody Rig { get; private set; }
	public Transform TargetTrns { get; private set; }
	public int LapNumber { get; private set; } = 1;
	public int Progress { get; private set; }
	public bool IsFinished { get; private set; }

	protected virtual void Awake()
	{
		Trns = transform;
		Rig = GetComponent<Rigidbody>();
	}

	protected virtual void Start()
	{
		TargetTrns = TrackManager.Instance.Waypoints[_targetIndex];
	}

	protected virtual void Update()
	{
		if (!IsFinished && Vector3.Distance(Trns.position, TargetTrns.position) < _reachDistance)
		{
			OnTargetReached();
		}
	}

	protected virtual void OnTargetReached()
	{
		var waypoints = TrackManager.Instance.Waypoints;

		Progress++;
		if (_targetIndex == 0)
		{
			LapNumber++;
			// With 8 waypoints and Laps at 2, the second arrival at waypoint 0 makes LapNumber 3,
			// which finishes the race at Progress 16.
			IsFinished = LapNumber > TrackManager.Instance.Laps;
		}

		_targetIndex = (_targetIndex + 1) % waypoints.Length;
		TargetTrns = waypoints[_targetIndex];
	}

	public void Respawn()
	{
		var waypoints = TrackManager.Instance.Waypoints;
		var lastPassed = waypoints[(_targetIndex + waypoints.Length - 1) % waypoints.Length];

		Trns.position = lastPassed.position;
		Trns.rotation = lastPassed.rotation;
		Rig.velocity = Vector3.zero;
	}
}
