// Stand-in for Cartoon FX's CFX_AutoDestructShuriken (the asset is not here): destroys its GameObject once none of the
// ParticleSystems on it and its children is playing.
using UnityEngine;

public class CFX_AutoDestructShuriken : MonoBehaviour
{
	void Update()
	{
		foreach (ParticleSystem system in GetComponentsInChildren<ParticleSystem>())
			if (system.isPlaying) return;
		Destroy(gameObject);
	}
}
