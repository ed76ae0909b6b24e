/*
 * Enum with no named members; its default value is still 0.
 */
namespace MelriRia
{
	public enum CascadeType
	{
	}
}
