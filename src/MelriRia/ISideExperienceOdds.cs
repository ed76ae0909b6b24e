/*
 * Parses odds from a JSONObject and reports a unique name and data type.
 */
using UnityEngine;

namespace MelriRia
{
	public interface ISideExperienceOdds
	{
		void Parse (JSONObject jsonObject);
		string getOddsUniqueName ();
		SideExperienceDataType getDataType ();
	}
}
