/*
 * Stage open trigger kinds; the enum declares no named values.
 */
namespace MelriRia
{
	public enum StageOpenTriggerType
	{
	}
}
