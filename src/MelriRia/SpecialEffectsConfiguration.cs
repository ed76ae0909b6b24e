/*
 * Holder for special effects settings; the class declares no members.
 */
namespace MelriRia
{
	public class SpecialEffectsConfiguration
	{
	}
}
