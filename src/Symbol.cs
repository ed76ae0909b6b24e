/*
 * Represents one reel cell: a tk2d sprite plus its symbol index, sprite name, dimensions and an
 * optional shared animated symbol. Awake runs Reset and caches the sprite collection that
 * setSymbol draws from. Reset restores a 1x1 size, measures the cell, reattaches graphicsNode and
 * clears the animation link. setAnimatedSymbol joins this cell to an animated symbol, and
 * getAnimationForEvent forwards events to it while shouldAnimate is true. Two static helpers pick
 * random symbols by weighted odds.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
using MelriRia;

public class Symbol : MonoBehaviour {
	private int symbolIndexValue;
	public tk2dSprite sprite;
	/// <summary>
	/// Cached in Awake. setSymbol sets every sprite name from this collection.
	/// </summary>
	private tk2dSpriteCollectionData collection;
	private tk2dSpriteCollectionData collectionData;
    [HideInInspector]
	public tk2dSprite graphicsNode;
	public int height;
	public int width;
    [HideInInspector]
    public float symbol1x1Width;
    [HideInInspector]
    public float symbol1x1Height;
    public bool shouldAnimate { get { return _shouldAnimate; } set { _shouldAnimate = value; } }
    public string spriteName { get; private set; }
	public MelriRia.IAnimatedSymbol animatedSymbol { get; private set; }
	public int symbolIndex { get; private set; }
	public MelriRia.SymbolDimensions dimensions { get; private set; }

    private bool _shouldAnimate = true;

	void Awake ()
	{
		Reset();
		collection = sprite.Collection;
	}

	void Start ()
	{
		
	}

	public void Reset ()
	{
		height = 1;		
		width = 1;

		//Get default width/height
		symbol1x1Width = sprite.GetUntrimmedBounds().size.x;
		symbol1x1Height = sprite.GetUntrimmedBounds().size.y;

		// GetGraphicsNodeSpriteName and getGraphicsNodePosition read through graphicsNode, so both
		// point back at this sprite after a reset.
		graphicsNode = sprite;
		animatedSymbol = null;
        // Reactivates the sprite, which spriteAnimationCoroutine hides while its prefab plays.
        // dimensions is not cleared here.
        sprite.gameObject.SetActive(true);
	}

	void Update ()
	{
	}

    public string GetGraphicsNodeSpriteName()
    {
        return graphicsNode.GetCurrentSpriteDef().name;
    }

	public static SymbolDimensions getRandomSymbolWithMaxHeight (int reelNumber, int maxHeight, HeightConfiguration heightConfigurations)
	{
		var symbolDimensionList = new List<SymbolDimensions>();
		foreach (SymbolDimensions symbolDimension in heightConfigurations.getFullSymbolDimensionList().Values){
			symbolDimensionList.Add(symbolDimension);
		}

		// Drops dimensions taller than maxHeight. Stacks are kept whatever their height.
		symbolDimensionList.RemoveAll((x) => maxHeight < x.height && !x.isStack);
		// Drops dimensions that are limited to specific reels when reelNumber is not among them.
		symbolDimensionList.RemoveAll((x) => 
		{ 
			bool listConfined = x.isLimitedToSpecificReels;
			bool reelNotInList = !x.specificReelsList.Contains(reelNumber);
			return listConfined && reelNotInList;
		});

		// get the total odds
		int totalOdds = 0;
		foreach (SymbolDimensions d in symbolDimensionList) { totalOdds += d.odds; }
		// Worked example: odds 5, 3 and 2 give a total of 10, and random falls in 0 to 9. Values 0
		// to 4 pick the first entry, 5 to 7 the second and 8 to 9 the third.
		int random = UnityEngine.Random.Range(0, totalOdds);
		int counter = 0;

		for (int i = 0; i < symbolDimensionList.Count; i++) 
		{
			counter += symbolDimensionList[i].odds;
			if (random < counter) {
				return symbolDimensionList[i];
			}
		}
		// Reached when no dimensions survive the filters, or when every remaining odds value is
		// zero.
		return null;
	}

	public static int getRandomSymbolWithMaxSize (bool hasJackpot, MachineType machineType, int maxSize, List<int> symbolOdds, HeightConfiguration heightConfiguration)
	{
		int randomSymbolIndex = 0;
		// Given odds decide alone: index i has weight symbolOdds[i], and hasJackpot, machineType
		// and maxSize are ignored. If every weight is zero, the result is 0.
		if (symbolOdds != null && symbolOdds.Count > 0) 
		{
			int totalOdds = 0;
			for (int i = 0; i < symbolOdds.Count; i++) {
				totalOdds += symbolOdds[i];
			}
			
			int random = UnityEngine.Random.Range(0, totalOdds);
			
			int counter = 0;
			for (int i = 0; i < symbolOdds.Count; i++) {
				counter += symbolOdds[i];
				if (random < counter) {
					randomSymbolIndex = i;
					break;
				}
			}

			return randomSymbolIndex;

		}
		var sizes = heightConfiguration.getSizesInArray();
		// Without odds, indices are drawn uniformly and redrawn while the size exceeds maxSize.
		// The range is 0 to 10 with a jackpot and 0 to 9 without, while CLASSIC machines always
		// use 0 to 3.
		do  
		{
			if(hasJackpot)
			{
				randomSymbolIndex = UnityEngine.Random.Range(0, 11);
			}
			else
			{
				randomSymbolIndex = UnityEngine.Random.Range(0, 10);
			}
			if(machineType == MachineType.CLASSIC)
			{
				randomSymbolIndex = UnityEngine.Random.Range(0, 4);
			}
		} while(maxSize < sizes[randomSymbolIndex]);
		return randomSymbolIndex;
	}

	public Vector3 getGraphicsNodePosition ()
	{
        return graphicsNode.transform.position;
	}

	public Vector3 getGraphicsNodeBounds ()
	{
		// Needs dimensions from setSymbol. For example, a 2.0 by 1.5 cell with 2x3 dimensions
		// gives (4, 4.5).
		return new Vector3(symbol1x1Width*dimensions.width, symbol1x1Height*dimensions.height);
	}

	public Vector3 getSymbolPosition ()
	{
		return sprite.transform.position;
	}
	
	public Vector3 getSymbolBounds ()
	{
		// Always the size of one cell, whatever the dimensions.
		return new Vector3(symbol1x1Width, symbol1x1Height);
	}

	public System.Collections.IEnumerator getAnimationForEvent (SymbolAnimationEvents symbolEvent, int reelNumber, bool soundShouldPlay = true)
	{
		// Returns null when there is no animated symbol, when shouldAnimate is false, or when the
		// animated symbol itself returns null.
		if (animatedSymbol != null && shouldAnimate )
		{
			return animatedSymbol.getAnimationForEvent(symbolEvent, reelNumber, soundShouldPlay);
		}
		return null;
	}

	public void setAnimatedSymbol (IAnimatedSymbol animatedSymbol)
	{
		// A null argument leaves any existing link in place.
		if (animatedSymbol != null) {
			this.animatedSymbol = animatedSymbol;
			// Registers this cell so the animated symbol can hide or reveal its sprite.
			animatedSymbol.addUnderlyingSymbol(this);
		}
	}

	public void setSymbol (SymbolDimensions dimension)
	{
		this.dimensions = dimension;
	}

	public void setSymbol (int symbolIndex, List<string> symbolSpriteNames, HeightConfiguration heightConfiguration)
	{
		this.symbolIndex = symbolIndex;
		// Picks one name uniformly, since the upper bound is exclusive. An empty list throws.
		int randomIndex = UnityEngine.Random.Range(0, symbolSpriteNames.Count);
		string spriteToSet = symbolSpriteNames[randomIndex];

        // Dimensions are looked up by the OddsData.SYMBOLS enum name of the index.
        this.dimensions = heightConfiguration.getSymbolDimensionByItemId(((OddsData.SYMBOLS)symbolIndex).ToString());

		// The mystery box index is drawn through the mystery box only when the configuration has one.
		if(heightConfiguration.hasMysteryBox && symbolIndex == (int)OddsData.SYMBOLS.MYSTERY_BOX) {
			heightConfiguration.setMysteryBoxSprite(sprite, spriteToSet);
		} else {
			this.sprite.SetSprite(collection, spriteToSet);
		}
       
		// Records the chosen name even when the mystery box drew it.
		this.spriteName = spriteToSet;
	}
}
