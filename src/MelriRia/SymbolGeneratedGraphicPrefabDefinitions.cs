/*
 * Holder for generated symbol graphic prefabs; the class declares no members.
 */
namespace MelriRia
{
	public class SymbolGeneratedGraphicPrefabDefinitions
	{
	}
}
