/*
 * Loads a stage by name, given the trigger type that opened it.
 */
namespace MelriRia
{
	public interface IStageLoader {

		void LoadStage (string stageName, StageOpenTriggerType openTriggerType);
	}
}
