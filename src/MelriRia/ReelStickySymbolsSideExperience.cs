/*
 * Applies sticky-symbol side-experience data to the symbols a reel lands on. For each sticky entry
 * in a result symbol's data, it may switch the symbol back to its original sprites, then links the
 * entry to that symbol and this reel. Reset rewinds the scene's sticky animation controller if one
 * exists.
 */
using System.Collections.Generic;

namespace MelriRia {
    /**
     * This class will encapsulate the logic for handling sticky symbols effect
     */
    public class ReelStickySymbolsSideExperience : ISideExperienceOnReel {

        private string resourceRequestTag;
        private Reel reelObject;
        private MachineSettings machineSettings;

        public ReelStickySymbolsSideExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reel)
        {
			this.reelObject = reel;
			this.resourceRequestTag = resourceRequestTag;
            this.machineSettings = machineSettings;
                
                
        }

        public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
        {
            // Walks every side-experience entry on the symbol and acts only on sticky ones;
            // entries of other types are skipped.
            foreach (ISideExperienceSymbolData datum in symbolData.sideExperiences)
            {
                if (datum.type == SideExperienceDataType.STICKY_SYMBOLS_EXPERIENCE)
                {
                    // The cast relies on the type tag matching the concrete class; a mismatch
                    // throws InvalidCastException.
                    StickySymbolsSideExperienceSymbolData sym = (StickySymbolsSideExperienceSymbolData)datum;

                    if (sym.shouldSwapSprite)
                    {
                        // Redraws the symbol as its original id, using the sprite names and height
                        // configuration from the machine settings.
                        int symbolId = sym.originalSymbolId;
                        List<string> resultSymbols = this.machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)symbolId);
                        symbol.setSymbol(symbolId, resultSymbols, this.machineSettings.HEIGHT_CONFIGURATION);
                    }


                    // Stores the symbol and reel on the data entry so later sticky handling can
                    // reach them.
                    sym.symbol = symbol;
                    sym.reelObject = this.reelObject;


                }
            }
        }

        public void OnReelMovementStop(int reelIndex)
        {
           
        }

		public void Reset() 
		{
			// FindObjectOfType searches the loaded scene and returns null when no controller
			// exists, hence the check below.
			StickySymbolsAnimationController animationController = UnityEngine.Object.FindObjectOfType<StickySymbolsAnimationController> ();


			if (animationController != null)
			{
				animationController.resetAnimations ();
			}
		}



        public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex)
        {
            // Every reel animates, whatever the spin results or index.
            return true;
        }
    }
}
