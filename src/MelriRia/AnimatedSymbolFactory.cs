/*
 * Decides which animated-symbol component, if any, a symbol's GameObject gets. A symbol wider and
 * taller than one cell gets AnimatedHugeSymbol. Otherwise, a symbol with a sprite animation
 * defined in the machine settings gets AnimatedSymbolWithSpriteAnimation. Anything else gets
 * nothing.
 */
using UnityEngine;

namespace MelriRia {
	public class AnimatedSymbolFactory 
	{
		public AnimatedSymbolFactory () { }

		public static IAnimatedSymbol addAnimatedSymbolToObject (GameObject symbolObject, SymbolDimensions symbolDimension, MachineSettings machineSettings)
		{
			// Both sides must exceed 1. A 1x3 symbol falls through to the sprite-animation check.
			if (1 < symbolDimension.width && 1 < symbolDimension.height) {
				return symbolObject.AddComponent<AnimatedHugeSymbol>();
			}
			bool hasNormalSymbolAnimation = machineSettings.SYMBOL_SPRITES_DEFINITIONS.SymbolHasSpriteAnimation(symbolDimension.symbolIdentifier);
			if (hasNormalSymbolAnimation)
				return symbolObject.AddComponent<AnimatedSymbolWithSpriteAnimation>();
			// No component is added. Symbol.setAnimatedSymbol ignores null.
			return null;
		}	

		/// <summary>
		/// Applies the same two tests as addAnimatedSymbolToObject without adding anything. It is
		/// true exactly when that method would add a component.
		/// </summary>
		public static bool hasSymbolAnimation (SymbolDimensions symbolDimension, MachineSettings machineSettings)
		{
			if (1 < symbolDimension.width && 1 < symbolDimension.height) 
			{
				return true;
			}
			bool hasNormalSymbolAnimation = machineSettings.SYMBOL_SPRITES_DEFINITIONS.SymbolHasSpriteAnimation(symbolDimension.symbolIdentifier);
			if (hasNormalSymbolAnimation)
				return true;
			return false;
		}
	}
}
