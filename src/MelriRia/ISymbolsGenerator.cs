/*
 * Interface with no members for symbol generators.
 */
namespace MelriRia
{
	public interface ISymbolsGenerator
	{
	}
}
