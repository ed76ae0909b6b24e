namespace MelriRia
{
	public class LineWinData
	{
	}
}
