namespace MelriRia
{
	/// <summary>
	/// Balance and level a player needs to unlock a stage.
	/// </summary>
	public class StageRequirements
	{
		public string stageName;
		public long requiredBalance;
		public int requiredLevel;
	}
}
