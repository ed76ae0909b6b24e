/*
 * A stage that opens and closes through completion callbacks and accepts a player, an open trigger
 * type and the enabled state of its buttons.
 */
using System;

namespace MelriRia
{
	public interface IStage {
		void open (Action onCompletion);
		void close (Action onCompletion);
		void setStageTransitionButtonsEnabledStatus(bool isEnabled);
		void setPlayer(Player player);
		string getStageName();

        void setOpenTriggerType (StageOpenTriggerType openTriggerType);
	}
}
