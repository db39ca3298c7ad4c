/*
 * Holds the waypoints and the lap count, 2 by default, and on Start moves racers onto the start
 * positions added before it. Racers and positions pair up in list order, and any left over on
 * either side stay where they are.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrackManager : MonoBehaviour
{
	public static TrackManager Instance;

	public Transform[] Waypoints;
	public int Laps = 2;

	private List<StartPositionScript> _startPositions = new List<StartPositionScript>();

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		var racers = FindObjectsOfType<WaypointsTracker>();
		for (var i = 0; i < racers.Length && i < _startPositions.Count; i++)
		{
			racers[i].transform.position = _startPositions[i].transform.position;
			racers[i].transform.rotation = _startPositions[i].transform.rotation;
		}
	}

	public void AddStartPosition(StartPositionScript startPosition)
	{
		_startPositions.Add(startPosition);
	}
}
