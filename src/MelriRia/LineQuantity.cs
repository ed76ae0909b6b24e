namespace MelriRia
{
	public enum LineQuantity
	{
		LINES_1 = 1,
		LINES_5 = 5,
		LINES_10 = 10,
		LINES_20 = 20,
		LINES_25 = 25
	}
}
