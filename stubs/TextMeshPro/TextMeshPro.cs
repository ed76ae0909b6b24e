// Stand-in for TextMesh Pro's TMPro.TextMeshPro, TMP_TextInfo and TMP_LineInfo (the package is not here): a text with
// a colour and its own font material; the layout is one line whose length grows with the number of characters.
using System;
using UnityEngine;

namespace TMPro
{
	public class TextMeshPro : MonoBehaviour
	{
		const float characterWidth = 10f;

		public string text;
		public Color color = Color.white;
		[NonSerialized] Material material;

		// This text's own material instance, made on first use.
		public Material fontMaterial
		{
			get
			{
				if (material == null) material = new Material();
				return material;
			}
		}

		public TMP_TextInfo GetTextInfo(string text)
		{
			return new TMP_TextInfo { lineInfo = new[] { new TMP_LineInfo { lineLength = text.Length * characterWidth } } };
		}
	}

	public class TMP_TextInfo
	{
		public TMP_LineInfo[] lineInfo;
	}

	public struct TMP_LineInfo
	{
		public float lineLength;
	}
}
