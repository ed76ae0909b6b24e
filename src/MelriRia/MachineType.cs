/*
 * Machine kinds; CLASSIC is the only member, with value 0.
 */
namespace MelriRia
{
	public enum MachineType
	{
		CLASSIC
	}
}
