/*
 * Player-driven car built on WaypointsTracker. Awake wires up the RCC controller and cameras, and
 * Update feeds the HUD speedometer. On each waypoint reached it adds a point and announces new
 * laps, and it ends the race once the inherited tracker reports IsFinished. Every physics step it
 * checks whether the car is stuck, meaning nearly stopped or turned more than 90 degrees from the
 * current target, and respawns it after _stuckTime seconds in that condition.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerCar : WaypointsTracker
{
	private RCCCarControllerV2 _carController;
	private RCCCarCamera _cam;
	private Camera _mainCam;
	private Camera _carCam;
	private bool _isCockpitCam;
	private bool _isStucked;
	private float _timerStuck;
	private List<AudioSource> _carAudio = new List<AudioSource>();

	private float _speedTime = 0.2f;
	/// <summary>
	/// Counts down to the next speedometer refresh: the first comes after 2 s, later ones every
	/// _speedTime (0.2 s).
	/// </summary>
	private float _speedTimer = 2f;

	[SerializeField] private float _stuckTime = 2f;

	public float MaxSpeed => _carController.maxspeed;

	protected override void Awake()
	{
		base.Awake();

		_carController = GetComponent<RCCCarControllerV2>();
		_cam = Camera.main.GetComponent<RCCCarCamera>();
		_mainCam = Camera.main;
		_carCam = GetComponentInChildren<Camera>();
		// Points the RCC follow camera on the main camera at this car.
		_cam.playerCar = transform;

		if (ControlsManager.ControlTypeValue == (int)ControlsManager.ControlType.Accelerometer)
		{
			_carController.useAccelerometerForSteer = true;
		}

		if (Application.isEditor)
		{
			_carController.mobileController = false;
		}
	}

	protected override void Start()
	{
		base.Start();

		_carAudio.AddRange(GetComponentsInChildren<AudioSource>());
		InputManager.SetAxis(Axis.Vertical, 1f);

		MinimapScript.Instance.SetPlayerCar(Trns);
	}

	public void SetCarSounds(bool enable)
	{
		foreach (var source in _carAudio)
		{
			source.enabled = enable;
		}
	}

	protected override void Update()
	{
		base.Update();

		_speedTimer -= Time.deltaTime;
		if (_speedTimer <= 0f)
		{
			_speedTimer = _speedTime;
			// The int cast truncates the speed, so 87.9 shows as 87 km/h.
			GameMenu.Instance.SetSpeed((int) _carController.speed);
		}
	}

	private void FixedUpdate()
	{
		CheckStuck();
	}

	protected override void OnTargetReached()
	{
		// The lap number is read before the base call, so a higher value afterwards means this
		// waypoint completed a lap.
		var previousLap = LapNumber;

		base.OnTargetReached();

		if (IsFinished)
		{
			OnFinish();
		}
		else
		{
			if (previousLap < LapNumber)
			{
				GameManager.Instance.ShowLapLabel();
			}

			GameManager.Instance.AddScore(1);
		}
	}

	public void ChangeCamera()
	{
		if (_isCockpitCam)
		{
			_isCockpitCam = false;
			_carCam.enabled = false;
			_mainCam.enabled = true;
		}
		else
		{
			// Toggles between the child cockpit camera and the main camera; after each call
			// exactly one of them is enabled.
			_isCockpitCam = true;
			_carCam.enabled = true;
			_mainCam.enabled = false;
		}
	}

	private void OnFinish()
	{
		_carController.canControl = false;
		GameManager.Instance.OnEnd();
	}

	private void CheckStuck()
	{
		// The car counts as stuck when slower than 2 units/s, or when rotated more than 90 degrees
		// from the target waypoint's rotation.
		if (Rig.velocity.magnitude < 2f || Quaternion.Angle(TargetTrns.rotation, Trns.rotation) > 90f)
		{
			if (!_isStucked)
			{
				Stuck();
			}
		}
		else
		{
			if (_isStucked)
			{
				Unstuck();
			}
		}

		if (!_isStucked)
		{
			return;
		}

		// Counts down in fixed time. With the default _stuckTime of 2 and a 0.02 s fixed step, 100
		// consecutive stuck steps trigger a respawn; any recovery resets the timer on the next
		// Stuck.
		_timerStuck -= Time.fixedDeltaTime;

		if (_timerStuck <= 0f)
		{
			// Unstuck runs first so the flag and the wrong-way label are cleared before the
			// inherited Respawn runs.
			Unstuck();
			Respawn();
		}
	}

	private void Stuck()
	{
		_isStucked = true;
		_timerStuck = _stuckTime;

		// Only the orientation case shows the wrong-way label; a slow car that faces the right way
		// shows nothing.
		if (Quaternion.Angle(TargetTrns.rotation, Trns.rotation) > 90f)
		{
			GameMenu.Instance.ShowWrongWayLabel(true);
		}
	}

	private void Unstuck()
	{
		_isStucked = false;
		GameMenu.Instance.ShowWrongWayLabel(false);
	}
}
