/*
 * Kind of spin result; SINGLE is the only value declared.
 */
namespace MelriRia
{
	public enum SPIN_RESULT_TYPE
	{
		SINGLE
	}
}
