using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// ITextComponent over the tk2dTextMesh on the same object.
	/// </summary>
	[RequireComponent(typeof(tk2dTextMesh))]
	public class TextComponent : MonoBehaviour, ITextComponent
	{
		public string text
		{
			get { return GetComponent<tk2dTextMesh>().text; }
			set { GetComponent<tk2dTextMesh>().text = value; }
		}
	}
}
