/*
 * Holder for win screen definitions; the class declares no members.
 */
namespace MelriRia
{
	public class WinScreensDefinitions
	{
	}
}
