/*
 * Holder for scatter settings; the class declares no members.
 */
namespace MelriRia
{
	public class ScatterConfiguration
	{
	}
}
