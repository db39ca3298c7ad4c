/// <summary>
/// Returns fixed English strings, using the TextItems value as the array index, so both lists must
/// keep the same order: DoublePoints (4) gives "Double points".
/// </summary>
public static class LocalizationManager
{
	public enum TextItems
	{
		NotEnoughPoints, NotEnoughtPointsText, AdditionalPoints, AdditionalPointsText, DoublePoints, DoublePointsText
	}

	private static string[] _texts =
	{
		"Not enough points",
		"Watch a video for 500 points",
		"Get points",
		"Watch a video for 500 points",
		"Double points",
		"Watch a video to double your points"
	};

	public static string GetText(TextItems item)
	{
		return _texts[(int)item];
	}
}
