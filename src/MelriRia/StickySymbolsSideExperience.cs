/*
 * Keeps chosen symbols fixed on the reels across a run of spins that starts when a spin awards
 * free spins from scatters (only if runStickyOnScatters is set) or a respin. Before each spin is
 * scored, ModifyResultSetBeforeCalculation scores a clone with the stored sticky symbols applied
 * to find scatters, scores the grid as given to find respins, and updates the run counters. While
 * the run is active, it records new sticky positions and writes every stored symbol over the grid.
 * _currentStickySymbols holds one name or EMPTY per cell and lasts across spins until
 * EndExperience, which runs from ModifyResultSetAfterCalculation after any end-of-run win has been
 * stamped onto the sticky cells.
 */
using System;
using System.Collections.Generic;

namespace MelriRia
{
    public class StickySymbolsSideExperience : ISideExperience {

        /// <summary>
        /// Reads the sticky symbol names and the scatter switch from the machine's side-experience
        /// configuration; getSideExperinceOddsParser returns the odds object created here.
        /// </summary>
        public StickySymbolsSideExperience (MachineSettings machineSettings, SpinResultsCalcualtor resultCalculator)
        {
            _stickySymbols = machineSettings.data.sideExperiencesConfiguration.stickySymbolsToStick;
            _runStickyOnScatters = machineSettings.data.sideExperiencesConfiguration.runStickyOnScatters;
            _resultsCalculator = resultCalculator;
            _machineSettings = machineSettings;
            _stickySymbolsOdds = new StickySymbolsSideExperienceOdds();
        }

        /// <summary>
        /// The line bet and line count are used only for the internal scoring passes that find
        /// scatters and respins; the score that sets the win amount uses the real line bet instead.
        /// </summary>
        const int LINE_BET = 1;
        const int FULL_LINE_BET = 25;
        const int FREE_SPIN_COUNT = 1;
        /// <summary>
        /// Marks a cell with no sticky symbol. Every cell is set to it when a run starts, so the
        /// Equals checks act on a string rather than on a newly allocated null cell.
        /// </summary>
        const string EMPTY = "empty";
        /// <summary>
        /// Free spins left in the run. Each scatter hit adds to it, and each spin subtracts one
        /// while _hasFreeSpins is set; reaching exactly zero flags the scatter run to end.
        /// </summary>
        int _scatterSpins;

        bool _hasFreeSpins;
        bool _hasRespins;
        bool _endScatterExperience;

        StickySymbolsSideExperienceOdds _stickySymbolsOdds;
        SpinResultsCalcualtor _resultsCalculator;
        List<string> _stickySymbols;
        ResultSymbolData[][] _symbols;
        bool _experienceisRunning = false;
        bool _endExperience = false;
        /// <summary>
        /// Sticky symbol name for each [i][j] cell. It is sized from the in-dimension grid on the
        /// first spin of a run and kept until EndExperience.
        /// </summary>
        string[][] _currentStickySymbols;
        SpinResult _freeSpinResult;
        MachineSettings _machineSettings;
        /// <summary>
        /// Set only while a run is active and totalBet is positive; otherwise it keeps its last
        /// value.
        /// </summary>
        int _lineBet;
        bool _runStickyOnScatters = false;
        bool _startNewExperience = true;

        public void SetOddsData (List<OddsData> oddsData)
        {
            // NOOP
        }

        public void addSideExperienceInitialData (ResultSet resultSet)
        {
            //NOOP
        }

        public void ModifyResultSetAfterCascade (ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
        {
            // NOOP
        }


        public long getReward ()
        {
            return 0;
        }

        

        public void Reset ()
        {
            // NOOP
        }

        public bool canCompleteExperience ()
        {
            return true;
        }

        public bool canCompleteExperienceInCascade ()
        {
            return true;
        }

        public ISideExperienceOdds getSideExperinceOddsParser ()
        {
            return _stickySymbolsOdds;
        }

        public void OnAddedFreeSpins (int freeSpins)
        {
            // NOOP
        }

        public bool hasFollowUpSpin ()
        {
            return false;
        }

        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins) {
            

            // Runs on the first spin after construction or after EndExperience. Every row gets the
            // length of the first row, and all cells are then cleared to EMPTY.
            if(_startNewExperience) {
                _currentStickySymbols = new string[resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions().Length][];

                for(var i = 0; i < resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions().Length; i++) {
                    _currentStickySymbols[i] = new string[resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions()[0].Length];
                }

                ResetSideExperience(resultSet);
                _startNewExperience = false;
            }


            

            // The clone gets the stored sticky symbols so that scatter detection sees the grid
            // with the stickies in place.
            ResultSet resultSetWithStickySymbols = resultSet.Clone();

            AddStickySymbols(resultSetWithStickySymbols);

            // Both passes use the fixed LINE_BET and FULL_LINE_BET. This method reads only their
            // flags and free spin count.
            _freeSpinResult = _resultsCalculator.calculate(resultSetWithStickySymbols, LINE_BET, FULL_LINE_BET, new Jackpot(LINE_BET), resultSet.SackWin);

            SpinResult origalLinesResult             = _resultsCalculator.calculate(resultSet, LINE_BET, FULL_LINE_BET, new Jackpot(LINE_BET), resultSet.SackWin);

            // Each spin in a scatter run uses one free spin. Example: a scatter awarding 3 sets
            // the count to 3, and the run is flagged to end on the third call after that
            // (3→2→1→0).
            if (_hasFreeSpins) {
                _scatterSpins--;
                if (_scatterSpins == 0) {
                    _endScatterExperience = true;
                }
            }

            // A respin run ends on the first spin whose unmodified grid no longer triggers a
            // respin.
            if (_hasRespins) {

                if (!origalLinesResult.hasRespin) {
                    _endScatterExperience = true;
                }
            }

            // This check runs after the end checks. A scatter during a run therefore adds its free
            // spins and cancels any pending end, which extends the run.
            if(_freeSpinResult.hasScatter && _runStickyOnScatters) {
                _scatterSpins = _scatterSpins + _freeSpinResult.freeSpins;
                _hasFreeSpins = true;
                _endScatterExperience = false;
            }

            if(origalLinesResult.hasRespin) {
                _hasRespins = true;
            }

            // The run starts once free spins are banked or a respin triggers, and it stays on
            // until EndExperience.
            if(_scatterSpins > 0 || origalLinesResult.hasRespin) {
                if(!_experienceisRunning) {
                    _experienceisRunning = true;
                }
            }

            if(_experienceisRunning) {
                
                // New stickies are recorded first, so that AddStickySymbols writes both old and
                // newly found ones onto this spin's grid.
                AddStickSymbolData(resultSet);

                AddStickySymbols(resultSet);
                
                // Sticky cells are converted at the end only for runs that included a respin and
                // only when the respin side experience is enabled. DeactivateStickySymbols sets
                // _endExperience, so the after-calculation step scores the converted grid.
                if ( _endScatterExperience && _machineSettings.data.sideExperiencesConfiguration.hasRespinSideExperience && _hasRespins) {
                    DeactivateStickySymbols(resultSet);
                }
            }
        }

        /// <summary>
        /// Stores each cell whose symbol is in the configured sticky list and attaches data with
        /// shouldBecomeSticky true. A cell that already holds a sticky keeps its first symbol, and
        /// later matches there are ignored.
        /// </summary>
        void AddStickSymbolData (ResultSet resultSet) {
            _symbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();

            for (var i = 0; i < _symbols.Length; i++) {
                for (var j = 0; j < _symbols[0].Length; j++) {
                    if (_stickySymbols.Contains(resultSet.actualSymbols[i][j].itemIdentifier)) {
                        

                        if (_currentStickySymbols[i][j].Equals(EMPTY)) {

                            _currentStickySymbols[i][j] = _symbols[i][j].itemIdentifier;
                            _symbols[i][j].AddSideExperienceData(new StickySymbolsSideExperienceSymbolData(true, _symbols[i][j].itemIdentifier, 0, false, false, j, i, _endScatterExperience));
                        }
                    }
                }
            }
        }

        void ResetSideExperience(ResultSet resultSet) {
            for(var i = 0; i < resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions().Length; i++) {
                for (var j = 0; j < resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions()[0].Length; j++) {
                    _currentStickySymbols[i][j] = EMPTY;
                }
            }
        }

        /// <summary>
        /// For each stored cell, attaches data whose originalId is the index of the symbol that
        /// landed there, then overwrites the cell's name and index with the sticky symbol. The data
        /// must be built before the overwrite, or originalId would record the sticky symbol itself.
        /// </summary>
        void AddStickySymbols (ResultSet resultSet) {
            for (var i = 0; i < resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions().Length; i++) {

                for (var j = 0; j < resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions()[0].Length; j++) {

                    if (!_currentStickySymbols[i][j].Equals(EMPTY)) {
        
                        resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions()[i][j].AddSideExperienceData(new StickySymbolsSideExperienceSymbolData(false, _currentStickySymbols[i][j], _resultsCalculator.symbolIndexFromGameSymbolName(resultSet.actualSymbols[i][j].itemIdentifier), true, true, j, i, _endScatterExperience));
                        resultSet.actualSymbols[i][j].itemIdentifier = _currentStickySymbols[i][j];
                        resultSet.actualSymbols[i][j].symbolIdentifier = _resultsCalculator.symbolIndexFromGameSymbolName(resultSet.actualSymbols[i][j].itemIdentifier);
                    }
                }
            }   
        }

        /// <summary>
        /// Turns each stored sticky cell into the configured respin symbol. With no symbol
        /// configured, it returns before setting _endExperience, so no end-of-run win is stamped.
        /// </summary>
        void DeactivateStickySymbols (ResultSet resultSet) {

            string respinSymbolToTurnTo = _machineSettings.data.sideExperiencesConfiguration.respinSymbolToTurnTo;

            if (string.IsNullOrEmpty(respinSymbolToTurnTo)) {
                return;            
            }

            for (var i = 0; i < _currentStickySymbols.Length; i++) {
                for (var j = 0; j < _currentStickySymbols[0].Length; j++) {
                    if (!_currentStickySymbols[i][j].Equals(EMPTY)) {
                        resultSet.actualSymbols[i][j].itemIdentifier = respinSymbolToTurnTo;
                        resultSet.actualSymbols[i][j].symbolIdentifier = _resultsCalculator.symbolIndexFromGameSymbolName(respinSymbolToTurnTo);
                    }
                }
            }
            
            _endExperience = true;
        }

        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long totalBet, bool stickyWilds, long winAmount)
        {
            if (_experienceisRunning)
            {
                if (totalBet > 0)
                {
                    // Integer division truncates: a totalBet of 250 or 251 on 25 lines both give
                    // 10.
                    _lineBet = (int)(totalBet / (int)_machineSettings.NUMBER_OF_LINES);
                }
            }

            if (_endExperience)
            {
                // Rescores the converted grid with the real line bet. The whole line total goes
                // onto each sticky cell's data; it is not split between the cells.
                SpinResult lineResult = _resultsCalculator.calculate(resultSet, _lineBet, (int)_machineSettings.NUMBER_OF_LINES, new Jackpot(LINE_BET), resultSet.SackWin);
                if (lineResult.lineWinAmount > 0)
                {
                    var symbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
                    for (var i = 0; i < _currentStickySymbols.Length; i++)
                    {
                        for (var j = 0; j < _currentStickySymbols[0].Length; j++)
                        {
                            if (!_currentStickySymbols[i][j].Equals(EMPTY))
                            {
                                StickySymbolsSideExperienceSymbolData symbolData = null;
                                // A cell can carry several sticky entries from earlier spins. Only
                                // the last one found gets the amount.
                                foreach (var data in symbols[i][j].sideExperiences)
                                {
                                    if (data.type.Equals(SideExperienceDataType.STICKY_SYMBOLS_EXPERIENCE))
                                    {
                                        symbolData = data as StickySymbolsSideExperienceSymbolData;
                                    }
                                }
                                if (symbolData != null)
                                {
                                    symbolData.winAmount = lineResult.lineWinAmount;
                                }
                            }
                        }
                    }
                }
            }

            // Runs after the stamping above, so _endExperience is still true during the final
            // spin's scoring.
            if(_endScatterExperience) {
                EndExperience();
            }
        }

        /// <summary>
        /// _startNewExperience makes the next before-call reallocate the grid and clear it to
        /// EMPTY.
        /// </summary>
        void EndExperience () {

            _endExperience = false;
            _endScatterExperience = false;
            _experienceisRunning = false;

            _hasRespins = false;
            _hasFreeSpins = false;

            _startNewExperience = true;
            _scatterSpins = 0;
        }
    }
}
