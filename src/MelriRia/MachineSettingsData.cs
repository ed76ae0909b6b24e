namespace MelriRia
{
	/// <summary>
	/// The data part of MachineSettings.
	/// </summary>
	public class MachineSettingsData
	{
		public SideExperiencesConfiguration sideExperiencesConfiguration = new SideExperiencesConfiguration();
	}
}
