namespace MelriRia
{
	public class Dialog
	{
	}
}
