namespace MelriRia
{
	public class LobbyPersistentData
	{
		public static LobbyPersistentData instance { get; } = new LobbyPersistentData();

		public bool IsStageOpen(string stageName)
		{
			// placeholder: filled by issue 32
			return false;
		}
	}
}
