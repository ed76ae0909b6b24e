/*
 * Holds one symbol's odds entry: its symbol type, integer probability and item identifier, which
 * falls back to the enum name when no identifier is passed.
 */
using UnityEngine;

[System.Serializable]
public class SymbolOddsData
{
	public int probability;
	public OddsData.SYMBOLS symbolType;
	/// <summary>
	/// Still serialized but hidden in the Unity inspector, so only code sets it.
	/// </summary>
	[HideInInspector]
	public string itemIdentifier;

    /// <summary>
    /// Ctor with item identifier.
    /// </summary>
    public SymbolOddsData(OddsData.SYMBOLS symbolType, int probability, string itemIdentifier)
    {
        this.symbolType = symbolType;
        this.probability = probability;
        this.itemIdentifier = itemIdentifier;
    }

	public SymbolOddsData(OddsData.SYMBOLS symbolType, int probability)
	{
		this.symbolType = symbolType;
		this.probability = probability;
        this.itemIdentifier = symbolType.ToString();
	}
	
	/// <summary>
	/// Probability stays at the int default of 0 here.
	/// </summary>
	public SymbolOddsData(OddsData.SYMBOLS symbolType)
	{
		this.symbolType = symbolType;
        this.itemIdentifier = symbolType.ToString();
	}
}
