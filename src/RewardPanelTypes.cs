/// <summary>
/// Reward panel kinds; AnalyticManager sends the value as the event's type parameter.
/// </summary>
public enum RewardPanelTypes
{
	NotEnough, AddPoints, FinishDoublePoints
}
