// Stand-in for the obfuscator's hidden-string table A.j (the table is not here): xw(id) returns a token made from the
// number, the id as text. It decodes nothing.
using System.Globalization;

#pragma warning disable CS8981 // the table's own lower-case name

namespace A
{
	public static class j
	{
		public static string xw(int id) { return id.ToString(CultureInfo.InvariantCulture); }
	}
}
