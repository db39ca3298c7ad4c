/// <summary>
/// Implemented by whatever must receive OnRewardedPanelClosed; there are no other members.
/// </summary>
public interface IShowVideo
{
	void OnRewardedPanelClosed();
}
