// Stand-in for 2D Toolkit's tk2dTextMesh (the plug-in is not here): keeps its text and colour; nothing is drawn.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
	public Color color = Color.white;
}
