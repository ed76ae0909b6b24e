/*
 * Starts a scatter buildup on a reel for a stage and duration, stops earlier buildups, and takes a
 * LineDrawer.
 */
using UnityEngine;

namespace MelriRia
{
	public interface IScatterBuildupExecutor
	{
		void StopPreviousBuildups ();
		void StartScatterBuildup (Reel reel, int scatterStage, float duration);
		void setLineDrawer (LineDrawer m_LineDrawer);
	}
}
