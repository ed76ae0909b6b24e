/*
 * Declares an empty class with no fields or methods.
 */
namespace MelriRia
{
	public class JackpotConfiguration
	{
	}
}
