/*
 * Holds one spin's grid, reel by reel, plus respin, sack and side-experience result state. The
 * constructor wraps the same arrays in a SymbolsArray, whose dimension-limited views the spin
 * calculator reads. Clone builds a separate grid, so a copy can be rewritten.
 */
using System.Collections.Generic;
using System.Reflection;

namespace MelriRia
{
	/// <summary>
	/// The symbols of one spin as the server sent them, plus the respin and sack state.
	/// </summary>
	public class ResultSet
	{
		/// <summary>
		/// Replacing this array later does not update actualSymbolsArray, which keeps the arrays
		/// passed to the constructor.
		/// </summary>
		public ResultSymbolData[][] actualSymbols;
		public SymbolsArray actualSymbolsArray;
		public bool hasRespin;
		public int respins;
		public SackWinType SackWin;
		public List<ISideExperienceResultData> sideExperiencesResultData = new List<ISideExperienceResultData>();
		private int numberOfReels;
		private int numberOfRows;

		public ResultSet(ResultSymbolData[][] actualSymbols, int numberOfReels, int numberOfRows)
		{
			this.actualSymbols = actualSymbols;
			this.numberOfReels = numberOfReels;
			this.numberOfRows = numberOfRows;
			this.actualSymbolsArray = new SymbolsArray(actualSymbols, numberOfReels, numberOfRows);
		}

		/// <summary>
		/// Only sets the values: a count of 0 still leaves hasRespin true, and nothing in this
		/// class clears it.
		/// </summary>
		public void setRespinForResultSet(int respins)
		{
			this.hasRespin = true;
			this.respins = respins;
		}

		/// <summary>
		/// Copies the cells and each of their side-experience data entries, so rewriting the clone
		/// leaves this result alone.
		/// </summary>
		public ResultSet Clone()
		{
			// MemberwiseClone is protected, so it is reached by reflection to copy entries whose
			// concrete type is unknown here.
			MethodInfo copyData = typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance);
			ResultSymbolData[][] symbols = new ResultSymbolData[actualSymbols.Length][];
			for (int i = 0; i < actualSymbols.Length; i++)
			{
				symbols[i] = new ResultSymbolData[actualSymbols[i].Length];
				for (int j = 0; j < actualSymbols[i].Length; j++)
				{
					symbols[i][j] = new ResultSymbolData(actualSymbols[i][j].itemIdentifier, actualSymbols[i][j].symbolIdentifier);
					foreach (ISideExperienceSymbolData data in actualSymbols[i][j].sideExperiences)
					{
						// The copy is field by field, so reference fields such as a Symbol or
						// GameObject still point at the original objects.
						symbols[i][j].AddSideExperienceData((ISideExperienceSymbolData)copyData.Invoke(data, null));
					}
				}
			}
			ResultSet clone = new ResultSet(symbols, numberOfReels, numberOfRows);
			clone.hasRespin = hasRespin;
			clone.respins = respins;
			clone.SackWin = SackWin;
			// Only the list is new; its entries are the same objects the original holds.
			clone.sideExperiencesResultData.AddRange(sideExperiencesResultData);
			return clone;
		}

		public void AddSideExperienceResultData(ISideExperienceResultData sideExperienceResultData)
		{
			sideExperiencesResultData.Add(sideExperienceResultData);
		}
	}
}
