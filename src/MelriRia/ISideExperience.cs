/*
 * A side experience hooked into spin processing: it can change a ResultSet before and after win
 * calculation and after cascades, report whether it completed and its reward, take odds data, and
 * reset.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia
{
	public interface ISideExperience
	{
		bool canCompleteExperience  (); //check if the trigger came

		bool canCompleteExperienceInCascade(); //check if the trigger came in cascade

		long getReward ();

		void SetOddsData (List <OddsData> oddsData);

		void Reset ();

		/// <summary>
		/// The spin count and the free spins flag are provided before calculation; total bet and
		/// win amount arrive after it.
		/// </summary>
		void ModifyResultSetBeforeCalculation (ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins);

		void ModifyResultSetAfterCalculation (	ResultSet resultSet, long totalBet, bool stickyWilds, long winAmount);

		bool hasFollowUpSpin();

		void ModifyResultSetAfterCascade (ResultSet resultSet, List<ResultSymbolData> cascadedSymbols);

		void addSideExperienceInitialData(ResultSet resultSet);

		void OnAddedFreeSpins(int freeSpins);

		ISideExperienceOdds getSideExperinceOddsParser();
	}
}
