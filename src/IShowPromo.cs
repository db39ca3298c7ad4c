/// <summary>
/// Implemented by whatever must receive OnPromoClosed; there are no other members.
/// </summary>
public interface IShowPromo
{
	void OnPromoClosed();
}
