// Stand-in for 2D Toolkit's sprites (tk2dBaseSprite, tk2dSprite, tk2dSpriteCollectionData, tk2dSpriteDefinition): a sprite shows one definition of the collection, with colour and scale; no art here, so the one collection that all sprites share learns each sprite name as it is asked for.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSpriteCollectionData
{
	// the collection that all sprites use
	public static readonly tk2dSpriteCollectionData shared = new tk2dSpriteCollectionData();

	public List<tk2dSpriteDefinition> spriteDefinitions = new List<tk2dSpriteDefinition>();

	public int GetSpriteIdByName(string name)
	{
		int id = spriteDefinitions.FindIndex(d => d.name == name);
		if (id >= 0)
			return id;
		spriteDefinitions.Add(new tk2dSpriteDefinition { name = name });
		return spriteDefinitions.Count - 1;
	}
}

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public int spriteId;

	public tk2dSpriteDefinition CurrentSprite
	{
		get
		{
			List<tk2dSpriteDefinition> defs = tk2dSpriteCollectionData.shared.spriteDefinitions;
			return spriteId >= 0 && spriteId < defs.Count ? defs[spriteId] : null;
		}
	}

	public int GetSpriteIdByName(string name)
	{
		return tk2dSpriteCollectionData.shared.GetSpriteIdByName(name);
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}
