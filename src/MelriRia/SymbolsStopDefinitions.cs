/*
 * Holder for symbol stop definitions; the class declares no members.
 */
namespace MelriRia
{
	public class SymbolsStopDefinitions
	{
	}
}
