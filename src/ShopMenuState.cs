/// <summary>
/// The shop menu's two states; Shop, as value 0, is the default.
/// </summary>
public enum ShopMenuState
{
	Shop, Tuning
}
