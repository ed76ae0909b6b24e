// Stand-in for 2D Toolkit's tk2dCamera (the plug-in is not here): the scene's tk2dCamera, made on its own GameObject
// when the scene has none; ScreenCamera is the Camera beside it.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class tk2dCamera : MonoBehaviour
{
	static tk2dCamera instance;

	public static tk2dCamera Instance
	{
		get
		{
			if (instance == null) instance = FindObjectOfType<tk2dCamera>() ?? new GameObject("tk2dCamera").AddComponent<tk2dCamera>();
			return instance;
		}
	}

	public Camera ScreenCamera { get { return GetComponent<Camera>(); } }
}
