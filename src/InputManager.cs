/// <summary>
/// Keeps the last value set for each Axis in a two-slot array indexed by the enum.
/// </summary>
public static class InputManager
{
	private static float[] _axes = new float[2];

	public static void SetAxis(Axis axis, float value)
	{
		_axes[(int)axis] = value;
	}
}
