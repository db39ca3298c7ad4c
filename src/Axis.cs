/// <summary>
/// Input axis names; each value indexes one of InputManager's two stored axis slots.
/// </summary>
public enum Axis
{
	Horizontal, Vertical
}
