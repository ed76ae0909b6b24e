/*
 * Builds a scatter win screen from machine settings and a win, returning the win on completion.
 */
using UnityEngine;
using System;

namespace MelriRia
{
	public interface IScatterWinScreen
	{
		void Construct(MachineSettings machineSettings, IWin win, Action<IWin> onComplete);
	}
}
