/*
 * Resolves an item identifier to its symbol index through resultCalculator's
 * symbolIndexFromGameSymbolName.
 */
namespace MelriRia
{
    public partial class SymbolSwappingSideExperience
    {
        private int getSymbolIdentifierForItemIdentifier(string itemIdentifier)
        {
            return resultCalculator.symbolIndexFromGameSymbolName(itemIdentifier);
        }
    }
}
