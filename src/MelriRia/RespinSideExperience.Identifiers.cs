/*
 * Maps an item identifier to its symbol index through the _calculator field.
 */
namespace MelriRia
{
	public partial class RespinSideExperience
	{
		private int getRegularSymbolIdentifier(string itemIdentifier)
		{
			return _calculator.symbolIndexFromGameSymbolName(itemIdentifier);
		}
	}
}
