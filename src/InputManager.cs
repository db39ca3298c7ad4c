using System.Collections.Generic;

public static class InputManager
{
	private static Dictionary<Axis, float> _axes = new Dictionary<Axis, float>();

	public static void SetAxis(Axis axis, float value)
	{
		_axes[axis] = value;
	}
}
