/*
 * Collect-the-symbol meter. After each scoring or cascade, it counts visible symbols that match
 * the current target animal, adds a reward per symbol scaled from the last total bet, and
 * publishes progress on the result set. Count, reward, goal and target are saved to player
 * preferences under keys ending in the machine tag, and Reset reloads them, writing defaults for
 * any key not yet saved. When the count reaches the goal, canCompleteExperience returns true and a
 * new target is saved. getReward then returns the accumulated reward and zeroes the saved count
 * and reward, while the in-memory values stay until Reset reloads them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class SymbolSideBarSideExperience : ISideExperience
    {
        const int TARAGET_GOAL = 100;
        const int FALLBACK_BET = 25;

        int _currentNumberOfCollectedSymbols;
        long _currentReward;
        string _currentSymbolToCollect;
        string _machineTag;
        List<string> _possibleSymbolsToCollect;
        /// <summary>
        /// A symbol counts only if its symbolIdentifier indexes this list to the target name. The
        /// list order must therefore match the game's symbol indices, and identifiers past the end
        /// never count.
        /// </summary>
        List<string> _animalSymbols = new List<string>
        {
            "cheetah",
            "rhino",
            "hippo",
            "wolf",
            "crocodile",
            "gorilla",
            "ELEPHANT",
            "lion"
        };
        
        SymbolSideBarSideExperienceOdds _odds = new SymbolSideBarSideExperienceOdds();
        int _goal = TARAGET_GOAL;
        /// <summary>
        /// Used as the bet when a spin reports a zero total bet, until a nonzero bet has been seen.
        /// </summary>
        long _lastTotalBet = FALLBACK_BET;

        /// <summary>
        /// Each key is joined with the machine tag, so every machine keeps its own progress.
        /// </summary>
        public static readonly string CURRENT_GOAL = "CurrentSymbolSideBarGoal";
        public static readonly string NUMBER_OF_CURRENTLY_COLLECTED_SYMBOLS_STRING = "NumberOfCurrentlyCollectedSymbolSideBar";
        public static readonly string CURRENT_REWARD_STRING = "CurrentSymbolSideBarReward";
        public static readonly string CURRENT_SYMBOL_TO_COLLECT = "CursteSymbolToCollectSideExperience";

        public SymbolSideBarSideExperience(string machineTag, List<string> listOfPossibleSymbolsToCollect)
        {
            _machineTag = machineTag;
            _possibleSymbolsToCollect = listOfPossibleSymbolsToCollect;
            // Loads saved progress, or stores defaults on first use.
            Reset();
        }

        public void SetOddsData(List<OddsData> oddsData)
        {
            // NOOP
        }

        public bool hasFollowUpSpin()
        {
            return false;
        }

        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long totalBet, bool stickyWilds, long winAmount)
        {
            // _AddSymbolsData reads _lastTotalBet, so the bet must be stored here before it is
            // called.
            if (totalBet == 0)
            {
                totalBet = _lastTotalBet;
            }
            else
            {
                _lastTotalBet = totalBet;
            }

            SymbolsArray symbolsArray = resultSet.actualSymbolsArray;
            List<ResultSymbolData> symbolsList = symbolsArray.getResultSymbolsListWithinDimensions();
            List<ResultSymbolData> symbolsRewarded = symbolsList.FindAll(_SymbolIsRewarded);
            _AddSymbolsData(resultSet, symbolsRewarded);
        }

        public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
        {
            // Counts only the newly dropped symbols, using the bet saved by the last
            // after-calculation call.
            List<ResultSymbolData> symbolsRewarded = cascadedSymbols.FindAll(_SymbolIsRewarded);
            _AddSymbolsData(resultSet, symbolsRewarded);
        }

        void _AddSymbolsData(ResultSet resultSet, List<ResultSymbolData> symbolsRewarded)
        {
            // Rounded up: with the default modifier 0.01, a bet of 250 gives 2.5 per symbol, paid
            // as 3, and a bet of 25 gives 0.25, paid as 1.
            long rewardPerSymbol = (long)Mathf.Ceil(_odds.totalBetModifier * _lastTotalBet);

            foreach (var symbol in symbolsRewarded)
            {
                symbol.AddSideExperienceData(new SymbolSideBarSideExperienceData(rewardPerSymbol));
                _currentReward += rewardPerSymbol;
                _currentNumberOfCollectedSymbols++;
            }

            // The count is clamped to the goal, but the reward still grows for symbols collected
            // past it.
            _currentNumberOfCollectedSymbols = Mathf.Clamp(_currentNumberOfCollectedSymbols, 0, _goal);
			PlayerPreferencesWriter.SetString (NUMBER_OF_CURRENTLY_COLLECTED_SYMBOLS_STRING + _machineTag, "" + _currentNumberOfCollectedSymbols);
			PlayerPreferencesWriter.SetString (CURRENT_REWARD_STRING + _machineTag, "" + _currentReward);

            string nextSymbolToCollect = _currentSymbolToCollect;

            // Progress of exactly 1 means the goal is reached. The new target is saved at once,
            // but _currentSymbolToCollect changes only when Reset reloads it, so the published
            // data carries both the current and the next target.
            if (_ProgressComplete() == 1)
            {
                nextSymbolToCollect = _GetRandomSymbol(_currentSymbolToCollect);
                PlayerPreferencesWriter.SetString(CURRENT_SYMBOL_TO_COLLECT + _machineTag, nextSymbolToCollect);
            }

            // The next goal comes from the odds and can differ from the goal in use now.
            resultSet.AddSideExperienceResultData(new SymbolSideBarSideExperienceResultData(new SymbolSideExperienceData(_currentReward, _ProgressComplete(), _currentNumberOfCollectedSymbols, _goal, _odds.goal, _currentSymbolToCollect, nextSymbolToCollect)));
        }

        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
        {
            // NOOP
        }

        float _ProgressComplete()
        {
            // Example: 375 collected of 750 gives 0.5; the clamp keeps the result at or below 1.
            return Mathf.Clamp((float)_currentNumberOfCollectedSymbols / _goal, 0.0f, 1.0f);
        }

        public bool canCompleteExperience()
        {
            if (_ProgressComplete() == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool canCompleteExperienceInCascade()
        {
            return canCompleteExperience();
        }

        /// <summary>
        /// Stores the odds goal for the next round and zeroes the saved count and reward, then
        /// returns the full in-memory reward.
        /// </summary>
        public long getReward()
        {
            _goal = _odds.goal;

			PlayerPreferencesWriter.SetString (CURRENT_GOAL + _machineTag, "" + _goal);
			PlayerPreferencesWriter.SetString (NUMBER_OF_CURRENTLY_COLLECTED_SYMBOLS_STRING + _machineTag, "0");
			PlayerPreferencesWriter.SetString (CURRENT_REWARD_STRING + _machineTag, "0");

            return _currentReward;
        }

        public void Reset()
        {
            _currentSymbolToCollect = getAndSetIfNull(CURRENT_SYMBOL_TO_COLLECT + _machineTag, _GetRandomSymbol());
            // If the stored text is not a number, TryParse leaves zero in the field.
            int.TryParse(getAndSetIfNull(CURRENT_GOAL + _machineTag, "" + _odds.goal), out _goal);
            int.TryParse(getAndSetIfNull(NUMBER_OF_CURRENTLY_COLLECTED_SYMBOLS_STRING + _machineTag, "0"), out _currentNumberOfCollectedSymbols);
            long.TryParse(getAndSetIfNull(CURRENT_REWARD_STRING + _machineTag, "0"), out _currentReward);

            _currentNumberOfCollectedSymbols = Mathf.Clamp(_currentNumberOfCollectedSymbols, 0, _goal);
        }

        /// <summary>
        /// With no configured list, picks from the animal names and rerolls until the pick differs
        /// from the previous target. Otherwise it picks from the configured list and rerolls only
        /// if the list has more than one entry, so a one-entry list repeats its symbol.
        /// </summary>
        string _GetRandomSymbol(string alreadySelectedSymbol = "")
        {
            string newSymbol;
            if (_possibleSymbolsToCollect.Count == 0)
            {
                newSymbol = _animalSymbols[Random.Range(0, _animalSymbols.Count)];

                while (newSymbol.Equals(alreadySelectedSymbol))
                {
                    // Continue to randomize to make sure that we never have the same symbol back to back
                    newSymbol = _animalSymbols[Random.Range(0, _animalSymbols.Count)];
                }
            }
            else
            {
                newSymbol = _possibleSymbolsToCollect[Random.Range(0, _possibleSymbolsToCollect.Count)];

                if (_possibleSymbolsToCollect.Count > 1)
                {
                    while (newSymbol.Equals(alreadySelectedSymbol))
                    {
                        // Continue to randomize to make sure that we never have the same symbol back to back
                        newSymbol = _possibleSymbolsToCollect[Random.Range(0, _possibleSymbolsToCollect.Count)];
                    }
                }
            }

            return newSymbol;
        }

        /// <summary>
        /// Returns the saved value if there is one; otherwise it saves the default and returns it.
        /// </summary>
        public string getAndSetIfNull(string key, string defaultVal)
        {
			if (PlayerPreferencesWriter.HasKey (key)) {
				return PlayerPreferencesWriter.GetString (key);
			}
			PlayerPreferencesWriter.SetString (key, defaultVal);
            return defaultVal;
        }

        public void addSideExperienceInitialData(ResultSet resultSet)
        {
            // No round has completed yet, so the same goal and symbol are sent as both current and
            // next.
            resultSet.AddSideExperienceResultData(new SymbolSideBarSideExperienceResultData(new SymbolSideExperienceData(_currentReward, _ProgressComplete(), _currentNumberOfCollectedSymbols, _goal, _goal, _currentSymbolToCollect, _currentSymbolToCollect)));
        }

        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return _odds;
        }

        public void OnAddedFreeSpins(int freeSpins)
        {
            //NOOP
        }

        bool _SymbolIsRewarded(ResultSymbolData resultSymbolData)
        {
            if (resultSymbolData.symbolIdentifier < _animalSymbols.Count)
            {
                return _animalSymbols[resultSymbolData.symbolIdentifier].Equals(_currentSymbolToCollect);
            }

            return false;
        }
    }
}
