using System;
using System.Linq;
using MelriRia;

/// <summary>A 5 x 3 machine on three straight paylines (middle, top, bottom) and grids written row by row.</summary>
static class SpinMachine
{
	public static MachineSettings Settings()
	{
		MachineSettings settings = new MachineSettings { MACHINE_TAG = "test", NUMBER_OF_LINES = LineQuantity.LINES_5, NUMBER_OF_REELS = 5, NUMBER_OF_ROWS = 3 };
		settings.PAYLINES = new[] { new[] { 1, 1, 1, 1, 1 }, new[] { 0, 0, 0, 0, 0 }, new[] { 2, 2, 2, 2, 2 } };
		settings.PAY_TABLE[(int)OddsData.SYMBOLS.lion] = new[] { 0, 0, 0, 5, 10, 20 };
		settings.PAY_TABLE[(int)OddsData.SYMBOLS.wolf] = new[] { 0, 0, 1, 2, 3, 4 };
		settings.FREE_SPINS_PER_SCATTERS[3] = 2;
		settings.HEIGHT_CONFIGURATION.regularSymbols = new[] { "hippo", "rhino" }
			.Select(name => new SymbolDimensions { itemIdentifier = name, symbolIdentifier = Enum.Parse<OddsData.SYMBOLS>(name) }).ToArray();
		return settings;
	}

	/// <summary>The item identifier of a symbol name: the hidden ones for scatter, bonus and jackpot.</summary>
	public static string Item(string name)
	{
		return name == "SCATTER" ? A.j.xw(50189) : name == "BONUS" ? A.j.xw(53278) : name == "JACKPOT" ? A.j.xw(53185) : name;
	}

	/// <summary>Rows of space-separated symbol names (cheetah rhino hippo wolf ... lion WILD BONUS SCATTER JACKPOT); rows past the third lie outside the machine's dimensions.</summary>
	public static ResultSet Grid(params string[] rows)
	{
		string[][] names = rows.Select(row => row.Split(' ')).ToArray();
		ResultSymbolData[][] cells = Enumerable.Range(0, names[0].Length)
			.Select(reel => names.Select(row => new ResultSymbolData(Item(row[reel]), (int)Enum.Parse<OddsData.SYMBOLS>(row[reel]))).ToArray()).ToArray();
		return new ResultSet(cells, names[0].Length, 3);
	}

	/// <summary>A grid of one symbol with the given cells (reel, row) set to another.</summary>
	public static ResultSet Fill(string name, string other = null, params (int reel, int row)[] cells)
	{
		ResultSet resultSet = Grid(Enumerable.Repeat(string.Join(" ", Enumerable.Repeat(name, 5)), 3).ToArray());
		foreach ((int reel, int row) in cells)
		{
			resultSet.actualSymbols[reel][row] = new ResultSymbolData(Item(other), (int)Enum.Parse<OddsData.SYMBOLS>(other));
		}
		return resultSet;
	}
}
