/*
 * Registers this object as a start position with TrackManager.Instance during Awake.
 */
using UnityEngine;

public class StartPositionScript : MonoBehaviour
{
	private void Awake()
	{
		TrackManager.Instance.AddStartPosition(this);
	}
}
