/*
 * Decides, once per spin, whether some result cells are swapped and which ones. Before calculation
 * it sets a suppression flag, either from the sticky-on-scatter configuration with free spins or a
 * scatter, or from a respin countdown. After calculation, if a random roll passes the odds and the
 * spin is not suppressed, it picks a weighted count of random cells. It tags each picked cell with
 * its original identifiers and overwrites its identifiers with a random replacement.
 * ModifyResultSetBeforeCalculation must run before ModifyResultSetAfterCalculation in the same
 * spin, since it resets the flag.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace MelriRia
{
    public partial class SymbolSwappingSideExperience : ISideExperience
    {
        public bool canCompleteExperience()
        {
            return true;
        }

        public bool canCompleteExperienceInCascade()
        {
            return true;
        }

        public long getReward()
        {
            return 0;
        }

        public void SetOddsData(List<OddsData> oddsData)
        {
        }

        public void Reset()
        {
        }

        public void ModifyResultSetAfterCascade(ResultSet resultSet,List<ResultSymbolData> cascadedSymbols)
        {
        }

        public void addSideExperienceInitialData(ResultSet resultSet)
        {
        }

        public void OnAddedFreeSpins(int freeSpins)
        {
        }

        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return oddsParser;
        }

        /// <summary>
        /// Decides whether swapping is suppressed for this spin.
        /// </summary>
        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount,bool stickyWilds,bool inFreeSpins)
        {
            // Reset first, so suppression from the previous spin never carries over.
            isSwappingSuppressed = false;
            if (experiencesConfiguration.hasStickySymbolsSideExperience)
            {
                if (experiencesConfiguration.runStickyOnScatters )
                {
                    // The calculation with fixed arguments runs only to read hasScatter. In free
                    // spins the || skips it altogether.
                    if (inFreeSpins || resultCalculator.calculate(resultSet, 1, 25, new Jackpot(1), resultSet.SackWin).hasScatter)
                    {
                        isSwappingSuppressed = true;
                    }
                }
            }
            // Countdown example: a respin sets respinDelay to 2 and this spin lowers it to 1. The
            // next spin sees 1 > 0, lowers it to 0 and is suppressed too. So the respin spin plus
            // DELAY_AFTER_RESPIN following spins never swap.
            if (resultSet.hasRespin || respinDelay > 0)
            {
                if (resultSet.hasRespin)
                {
                    respinDelay = DELAY_AFTER_RESPIN + 1;
                }
                respinDelay--;
                isSwappingSuppressed = true;
            }
        }

        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long totalBet, bool stickyWilds, long winAmount)
        {
            // The odds roll is drawn every spin, even when the spin is suppressed.
            if(calculateIfSymbolShouldBeSwapped())
            {
                if (!isSwappingSuppressed)
                {
                    int symbolsToChange = calculateAmountOfSymbolsToChangeAccordingToOdds();
                    resultSymbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
                    int numberOfReels = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions().GetLength(0);
                    // The row count comes from reel 0 only and is used for every reel.
                    int numberOfRows =resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions()[0].GetLength(0);
                    // Picks that land on an already tagged cell are skipped without a retry. For
                    // example, 3 picks of (1,2), (1,2), (0,0) change only two cells.
                    for (int i = 0; i < symbolsToChange; ++i)
                    {
                        bool symbolIsBeingChanged = false;
                        int reelIndex = UnityEngine.Random.Range(0, numberOfReels);
                        int rowIndex = UnityEngine.Random.Range(0, numberOfRows);
                        foreach (ISideExperienceSymbolData sideExperincesSymbol in resultSymbols[reelIndex][rowIndex].sideExperiences)
                        {
                            if (sideExperincesSymbol.type.Equals(SideExperienceDataType.SYMBOL_SWAPPING_EXPERIENCE))
                            {
                                symbolIsBeingChanged = true;
                            }
                        }
                        if (symbolIsBeingChanged)
                        {
                            continue;
                        }
                        // The tag keeps the identifiers from before the overwrite, so the
                        // animation can show the original symbol. It is added to resultSymbols, so
                        // later picks in this loop see it.
                        resultSymbols[reelIndex][rowIndex].AddSideExperienceData(new SymbolSwappingSideExperienceSymbolData(true,resultSymbols[reelIndex][rowIndex].itemIdentifier,resultSymbols[reelIndex][rowIndex].symbolIdentifier));
                        // The replacement is uniform over SymbolsToChangeToOnSwap, with an
                        // exclusive upper bound, and may equal the current symbol.
                        string newSymbol = symbolsToReplaceWith[UnityEngine.Random.Range(0, symbolsToReplaceWith.Length)];
                        resultSet.actualSymbols[reelIndex][rowIndex].itemIdentifier = newSymbol;
                        resultSet.actualSymbols[reelIndex][rowIndex].symbolIdentifier = getSymbolIdentifierForItemIdentifier(newSymbol);
                    }
                }
            }
        }

        public bool hasFollowUpSpin()
        {
            return false;
        }

        private bool calculateIfSymbolShouldBeSwapped()
        {
            // The float range includes both ends, so odds of 1 or more always swap.
            if (UnityEngine.Random.Range(0f, 1f) <= oddsParser.symbolSwappingOdds)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Weighted pick where index i means i+1 symbols. With weights [5,3,2] the total is 10 and
        /// the roll is 1..10. A roll of 7 gives 7-5=2, then 2-3=-1, so it returns 2. An empty array
        /// gives a total of 0 and a roll of 1, and falls through to 1.
        /// </summary>
        private int calculateAmountOfSymbolsToChangeAccordingToOdds()
        {
            int totalArraySum = 0;
            for (int i = 0; i < oddsParser.oddsPerNumberOfSymbols.Length; i++)
            {
                totalArraySum += oddsParser.oddsPerNumberOfSymbols[i];
            }
            int randomResult = UnityEngine.Random.Range(1, totalArraySum + 1);
            for (int i = 0; i < oddsParser.oddsPerNumberOfSymbols.Length; i++)
            {
                randomResult = randomResult - oddsParser.oddsPerNumberOfSymbols[i];
                if (randomResult <= 0)
                {
                    return i + 1;
                }
            }
            return 1;
        }

        #region Consts
        private const int COLUMNS_TO_SWAP_IN = 25;
        /// <summary>
        /// The number of spins after a respin spin that stay suppressed.
        /// </summary>
        private const int DELAY_AFTER_RESPIN = 1;
        private const int MINIMAL_NUMBER_OF_SCATTERS_TO_CHANGE_SYMBOLS = 1;
        #endregion

        #region Private Variables

        /// <summary>
        /// The grid from the last swap, indexed [reel][row].
        /// </summary>
        private ResultSymbolData[][] resultSymbols;
        private SpinResultsCalcualtor resultCalculator;
        private bool isSwappingSuppressed;
        private string[] symbolsToReplaceWith;
        private MachineSettings machineSettings;
        private SideExperiencesConfiguration experiencesConfiguration;
        private int respinDelay;
        private SymbolSwappingSideExperienceOdds oddsParser;

        #endregion

        /// <summary>
        /// Reads the replacement list and configuration from
        /// machineSettings.data.sideExperiencesConfiguration. respinDelay starts at 0, so the first
        /// spin is not held by the countdown.
        /// </summary>
        public SymbolSwappingSideExperience(SpinResultsCalcualtor resultCalculator,MachineSettings machineSettings)
        {
            oddsParser = new SymbolSwappingSideExperienceOdds(machineSettings);
            this.resultCalculator = resultCalculator;
            symbolsToReplaceWith = machineSettings.data.sideExperiencesConfiguration.SymbolsToChangeToOnSwap;
            this.machineSettings = machineSettings;
            this.experiencesConfiguration = machineSettings.data.sideExperiencesConfiguration;
            respinDelay = 0;
        }
    }
}
