/*
 * Decides on each spin whether a respin sequence starts and, while one runs, rewrites the result
 * grid before payouts are calculated. ModifyResultSetBeforeCalculation drives everything. It runs
 * the calculator at fixed bet indices to look for scatter, bonus or jackpot hits, rolls respinOdds
 * in CheckExperienceOdds, then fills the left column with the configured respin symbol and may
 * place up to three more in other columns. State carries across calls:
 * hasRespinExperienceInCurrentSpin and respinsLeftFromLastExperience count a sequence down, and
 * freeSpinsAwarded blocks new sequences while scatter free spins run. Each stage is reported by
 * attaching RespinSideExperienceSymbolData to the top-left symbol.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Random = UnityEngine.Random;

namespace MelriRia
{
	public partial class RespinSideExperience : ISideExperience
	{
		private RespinSideExperienceOdds respinSideExperienceOdds;
		private SpinResultsCalcualtor _calculator;
		private bool hasRespinExperienceInCurrentSpin;
		private MachineSettings machineSettings;
		/// <summary>
		/// Respins still to play. It is set to numberOfRespins when a sequence starts, drops by one
		/// on each follow-up spin, and the sequence ends when it reaches 0.
		/// </summary>
		private int respinsLeftFromLastExperience;
		private ResultSymbolData[][] resultSymbols;
		private string symbolName;
		/// <summary>
		/// True only during the spin that starts a sequence; it is passed as the isFirstRun flag of
		/// the attached symbol data.
		/// </summary>
		private bool resultIsBonus;
		private bool isLastRun;
		private SymbolsGenerator symbolsGenerator;
		private SymbolDimensions[] heightConfigurationRegularSymbols;
		/// <summary>
		/// Per-column odds for picking replacement symbols, indexed by column; SetOddsData replaces
		/// the list.
		/// </summary>
		private List<OddsData> cachedOddsData = new List<OddsData>();
		private List<String> regularSymbolsIdentifiersList = new List<String>();
		/// <summary>
		/// Free spins won by a scatter on a probe result, counted down one per spin; while
		/// positive, no respin can start.
		/// </summary>
		private int freeSpinsAwarded;

		/// <summary>
		/// Fixed bet indices for the probe calculations, whose results are read only for their
		/// scatter, bonus, jackpot and free-spin fields.
		/// </summary>
		private const int BET_COIN_INDEX_FOR_EXPERIENCE = 25;
		private const int LINES_BET_INDEX_FOR_EXPERIENCE = 1;
		private const int TOTAL_BET_FOR_RESULT = 1;
		private const int WIN_AMOUNT_FOR_RESULT = 0;

		public RespinSideExperience(MachineSettings machineSettings,SpinResultsCalcualtor resultCalculator,ISymbolsGenerator symbolGenerator)
		{
			respinSideExperienceOdds = new RespinSideExperienceOdds(machineSettings);
			hasRespinExperienceInCurrentSpin = false;
			this.machineSettings = machineSettings;
			this.symbolName = machineSettings.data.sideExperiencesConfiguration.respinSymbolForLeftColumn;
			_calculator = resultCalculator;
			// The cast requires the generator to be a SymbolsGenerator; any other implementation
			// throws InvalidCastException here.
			this.symbolsGenerator = (SymbolsGenerator)symbolGenerator;
			this.heightConfigurationRegularSymbols = machineSettings.HEIGHT_CONFIGURATION.regularSymbols;
			foreach (var symbol in this.heightConfigurationRegularSymbols)
			{
				 regularSymbolsIdentifiersList.Add(symbol.itemIdentifier);
			}
		}

		public bool canCompleteExperienceInCascade()
		{
			return true;
		}

		public bool canCompleteExperience()
		{
			return true;
		}

		public long getReward()
		{
			return 0;
		}

		public void Reset()
		{
		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet,long totalBet,bool stickyWilds,long winAmount)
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
			return this.respinSideExperienceOdds;
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet,long spinCount,bool stickyWilds,bool inFreeSpins)
		{
			this.resultSymbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
			//Remove special symbols while respins are running
			if (this.hasRespinExperienceInCurrentSpin)
			{
				setResultForResultSetToBonus(resultSet);
			}
			//Check whether awards respins and set respins in actual structure (for controller)
			if (this.hasRespinExperienceInCurrentSpin)
			{
				// No respin is requested when exactly one is left. With numberOfRespins 3,
				// follow-up spins request 3, then 2, then none, leaving 2, 1 and 0 after the
				// decrement below, so three follow-ups run.
				if (this.respinsLeftFromLastExperience - 1 != 0)
				{
					resultSet.setRespinForResultSet(this.respinsLeftFromLastExperience);
				}
			}
			this.resultIsBonus = false;
			this.isLastRun = false;
			if (!this.hasRespinExperienceInCurrentSpin)
			{
				// Probes the unmodified grid only when no sequence is running.
				SpinResult respinSpinResult = this._calculator.calculate(resultSet, 
					LINES_BET_INDEX_FOR_EXPERIENCE, 
					BET_COIN_INDEX_FOR_EXPERIENCE, 
					new Jackpot(TOTAL_BET_FOR_RESULT), 
					resultSet.SackWin);
				// While scatter free spins remain, one is consumed and the method returns before
				// the respin roll and any symbol rewrite; a new scatter adds its free spins to the
				// count.
				if(this.freeSpinsAwarded > 0)
				{
					this.freeSpinsAwarded --;

					if(respinSpinResult.hasScatter)
					{
						this.freeSpinsAwarded += respinSpinResult.freeSpins;
					}
					return;
				}

				if (CheckExperienceOdds(respinSpinResult))
				{
					this.resultIsBonus = true;
					this.isLastRun = false;
					AwardRespinSpinRandomly(resultSet);
					this.respinsLeftFromLastExperience = this.respinSideExperienceOdds.numberOfRespins;
                    this.resultSymbols[0][0].AddSideExperienceData(new RespinSideExperienceSymbolData(resultIsBonus, isLastRun, respinsLeftFromLastExperience));
				}
			}
			// Rows per column; the next line gives the column count.
			int respinSymbolsNumber = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions()[0].Length;
			var numberOfChildrenForColumn = (resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions()).Length;

			//Setting symbols accordingly
			if (this.hasRespinExperienceInCurrentSpin)
			{
				if (!resultIsBonus)
				{
					// The starting spin is not counted, so all numberOfRespins respins follow it.
					this.respinsLeftFromLastExperience--;
				}
				//Assign all the left column symbols to be the respin symbols
				for (int i = 0; i < respinSymbolsNumber; i++)
				{
					resultSet.actualSymbols[0][i].itemIdentifier = this.symbolName;
					resultSet.actualSymbols[0][i].symbolIdentifier = getRegularSymbolIdentifier(this.symbolName);
				}

				//Assign 0-3 symbols to be respin symbols
				for (int i = 0, extraSymbols = Random.Range(0, 4); i < extraSymbols; i++)
				{

					int j = Random.Range(0, respinSymbolsNumber);
					int k = Random.Range(1, numberOfChildrenForColumn);
					if (Random.Range(0f, 1f) <= this.respinSideExperienceOdds.defaultSpecialSymbolGeneration)
					{
						resultSet.actualSymbols[k][j].itemIdentifier = this.symbolName;
						resultSet.actualSymbols[k][j].symbolIdentifier = getRegularSymbolIdentifier(this.symbolName);
					}
				}
			}

			//Let know that its the last respin did not win a respin
			if (this.hasRespinExperienceInCurrentSpin && this.respinsLeftFromLastExperience == 0)
			{
				this.isLastRun = true;
                this.resultSymbols[0][0].AddSideExperienceData(new RespinSideExperienceSymbolData(resultIsBonus, isLastRun, respinsLeftFromLastExperience));
				this.hasRespinExperienceInCurrentSpin = false;
			}

			//Add side experience data for an ongoing respin
			if (this.hasRespinExperienceInCurrentSpin && this.respinsLeftFromLastExperience != 0 && !resultIsBonus)
			{
                this.resultSymbols[0][0].AddSideExperienceData(new RespinSideExperienceSymbolData(resultIsBonus, isLastRun, respinsLeftFromLastExperience));
			}
		}

		public bool hasFollowUpSpin()
		{
			return this.hasRespinExperienceInCurrentSpin;
		}

		/// <summary>
		/// Only a spin with no scatter, jackpot or bonus can start a sequence. The float
		/// Random.Range includes both ends, so respinOdds of 1 always starts one. A scatter instead
		/// records its free spins.
		/// </summary>
		private bool CheckExperienceOdds(SpinResult respinSpinResult)
		{
			if (!respinSpinResult.hasScatter && !respinSpinResult.hasJackpot && !respinSpinResult.hasBonus)
			{
				if (UnityEngine.Random.Range(0.0f, 1.0f) <= this.respinSideExperienceOdds.respinOdds)
				{
					this.hasRespinExperienceInCurrentSpin = true;
					return this.hasRespinExperienceInCurrentSpin;
				}
				return false;
			}
			if(respinSpinResult.hasScatter)
			{
				this.freeSpinsAwarded = respinSpinResult.freeSpins;
			}
			return false;
		}

		private void AwardRespinSpinRandomly(ResultSet resultSet)
		{
			resultSet.setRespinForResultSet(this.respinSideExperienceOdds.numberOfRespins);
		}

		/// <summary>
		/// While a sequence runs, bonus, scatter and jackpot symbols in the grid are swapped for
		/// regular ones, so they cannot trigger during respins.
		/// </summary>
		private void setResultForResultSetToBonus(ResultSet resultSet)
		{
			var spinResult = this._calculator.calculate(resultSet, 
				LINES_BET_INDEX_FOR_EXPERIENCE, 
				BET_COIN_INDEX_FOR_EXPERIENCE, 
				new Jackpot(TOTAL_BET_FOR_RESULT), 
				resultSet.SackWin);
			//Take out overlapping special symbols
			if (spinResult.hasBonus)
			{
				replaceSymbolInAllActualSymbolStructure(resultSet,A.j.xw(/*BONUS_ITEM_ID*/53278));
			}
			if (spinResult.hasScatter)
			{
				replaceSymbolInAllActualSymbolStructure(resultSet,A.j.xw(/*SCATTER_ITEM_ID*/50189));
			}
			if (spinResult.hasJackpot)
			{
				replaceSymbolInAllActualSymbolStructure(resultSet,A.j.xw(/*JACKPOT_ITEM_ID*/53185));
			}
		}

		/// <summary>
		/// Scans every cell and replaces those whose item identifier equals the given one.
		/// cachedOddsData needs one entry per column; if it is null, the first regular symbol is
		/// used.
		/// </summary>
		private void replaceSymbolInAllActualSymbolStructure(ResultSet resultSet, String regularSymbol)
		{
			for (int i = 0; i < resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions().Length; i++)
			{
				for (int j = 0; j < resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions()[0].Length; j++)
				{
					if (resultSet.actualSymbols[i][j].itemIdentifier.Equals(regularSymbol))
					{
						if(this.cachedOddsData != null)
						{
							SymbolOddsData randomSymbolForResult = this.symbolsGenerator.GetNormalSymbolByOdds(this.cachedOddsData[i], regularSymbolsIdentifiersList);
							resultSet.actualSymbols[i][j].itemIdentifier = randomSymbolForResult.itemIdentifier;
							resultSet.actualSymbols[i][j].symbolIdentifier = (int)randomSymbolForResult.symbolType;
						}
						else
						{
							resultSet.actualSymbols[i][j].itemIdentifier = heightConfigurationRegularSymbols[0].itemIdentifier;
							resultSet.actualSymbols[i][j].symbolIdentifier = (int)heightConfigurationRegularSymbols[0].symbolIdentifier;
						}
					 }
				}
			}
		}

		public void SetOddsData(List<OddsData> oddsData)
		{
			cachedOddsData = oddsData;
		}

	}
}
