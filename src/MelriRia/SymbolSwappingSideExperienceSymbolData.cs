/*
 * Per-cell tag recording that a result symbol was swapped and which identifiers it had before. Its
 * type always reports SYMBOL_SWAPPING_EXPERIENCE, which is how the swap loop and the director find
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class SymbolSwappingSideExperienceSymbolData : ISideExperienceSymbolData
    {
        public bool shouldChangeSymbol;
        public string originalItemIdentifier;
        public int originalSymbolIdentifier;
        /// <summary>
        /// Not set by the constructor. RunSymbolSwappingAnimation reads symbol and symbolNames, so
        /// they must be filled before display.
        /// </summary>
        public Symbol symbol;
        public List<string> symbolNames;
        public SymbolSwappingSideExperienceSymbolData(bool shouldChangeSymbol, string originalItemIdentifier,
            int originalSymbolIdentifier)
        {
            this.shouldChangeSymbol = shouldChangeSymbol;
            this.originalItemIdentifier = originalItemIdentifier;
            this.originalSymbolIdentifier = originalSymbolIdentifier;
        }

        public SideExperienceDataType type
        {
            get { return SideExperienceDataType.SYMBOL_SWAPPING_EXPERIENCE; }
        }
    }
}
