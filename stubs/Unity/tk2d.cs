// Stand-in for 2D Toolkit's sprites (tk2dSprite, tk2dAnimatedSprite) and their sprite collection; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData
{
	readonly List<string> names = new List<string>();

	/// <summary>A name maps to its id; a new name gets the next id.</summary>
	public int GetSpriteIdByName(string name)
	{
		int id = names.IndexOf(name);
		if (id >= 0)
			return id;
		names.Add(name);
		return names.Count - 1;
	}

	public string SpriteName(int id) { return id >= 0 && id < names.Count ? names[id] : null; }
}

public class tk2dSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData collection = new tk2dSpriteCollectionData();
	public Vector3 scale = new Vector3(1, 1, 1);
	public Color color = new Color(1, 1, 1, 1);
	public int spriteId;

	public int GetSpriteIdByName(string name) { return collection.GetSpriteIdByName(name); }

	/// <summary>The name the current id stands for.</summary>
	public string CurrentSpriteName { get { return collection.SpriteName(spriteId); } }
}

public class tk2dAnimatedSprite : tk2dSprite { }
