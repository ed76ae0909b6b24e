/// <summary>
/// Exposes a wrapped AudioSource's volume as a float property that reads and writes the source
/// directly.
/// </summary>
public class AudioSourceTweenHelper
{
	public UnityEngine.AudioSource _audioSource;
	public AudioSourceTweenHelper(UnityEngine.AudioSource audioSource) {
		_audioSource = audioSource;
	}
	
	public float volumeProp {
		set { _audioSource.volume = value; }
		get { return _audioSource.volume; }
	}
}
