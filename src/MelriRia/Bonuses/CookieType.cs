/*
 * Cookie kinds with two members, VIP then END, numbered 0 and 1.
 */
namespace MelriRia.Bonuses
{
	public enum CookieType
	{
		VIP,
		END
	}
}
