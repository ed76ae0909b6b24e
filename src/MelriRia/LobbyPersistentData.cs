namespace MelriRia
{
	/// <summary>
	/// The lobby's data kept between sessions in the player preferences: the stages the player has opened.
	/// </summary>
	public class LobbyPersistentData
	{
		private const string STAGE_OPEN_STRING = "STAGE_OPEN_";

		public static LobbyPersistentData instance { get; } = new LobbyPersistentData();

		public bool IsStageOpen(string stageName)
		{
			return PlayerPreferencesWriter.HasKey(STAGE_OPEN_STRING + stageName);
		}

		public void SetStageOpen(string stageName)
		{
			PlayerPreferencesWriter.SetString(STAGE_OPEN_STRING + stageName, "YES");
		}
	}
}
