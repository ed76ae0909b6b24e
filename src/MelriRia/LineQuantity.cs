namespace MelriRia
{
	public enum LineQuantity
	{
	}
}
