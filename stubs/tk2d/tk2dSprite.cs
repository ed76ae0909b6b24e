// Stand-in for 2D Toolkit's tk2dSprite (the members of tk2dBaseSprite), tk2dSpriteDefinition and
// tk2dSpriteCollectionData (the plug-in is not here): a sprite shows one named definition of its collection; the
// definitions are blank placeholders with a size, added by the host. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection;
	public Color color = Color.white;
	int spriteId;

	// False, and the sprite unchanged, when the collection has no definition of this name.
	public bool SetSprite(string spriteName)
	{
		int id = Collection == null ? -1 : Collection.spriteDefinitions.FindIndex(d => d.name == spriteName);
		if (id < 0) return false;
		spriteId = id;
		return true;
	}

	public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		Collection = newCollection;
		return SetSprite(spriteName);
	}

	public tk2dSpriteDefinition GetCurrentSpriteDef()
	{
		return Collection != null && spriteId < Collection.spriteDefinitions.Count ? Collection.spriteDefinitions[spriteId] : null;
	}

	// The current definition's size scaled by the transform's local scale, centred on the sprite.
	public Bounds GetUntrimmedBounds()
	{
		tk2dSpriteDefinition definition = GetCurrentSpriteDef();
		Vector3 size = definition == null ? Vector3.zero : definition.size, scale = transform.localScale;
		return new Bounds(Vector3.zero, new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z));
	}
}

public class tk2dSpriteDefinition
{
	public readonly string name;
	public readonly Vector3 size;

	internal tk2dSpriteDefinition(string name, Vector3 size)
	{
		this.name = name;
		this.size = size;
	}
}

public class tk2dSpriteCollectionData
{
	internal readonly List<tk2dSpriteDefinition> spriteDefinitions = new List<tk2dSpriteDefinition>();

	// Host side: adds a blank definition of this name and size.
	public tk2dSpriteCollectionData Add(string name, Vector3 size)
	{
		spriteDefinitions.Add(new tk2dSpriteDefinition(name, size));
		return this;
	}
}
