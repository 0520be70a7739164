// Replacement for 2D Toolkit's sprite: which sprite of its collection it shows, and its colour.
// Nothing is drawn; the object's Renderer stands for its visibility.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData collection;
	public int spriteId;
	public Color color = Color.white;

	public tk2dSpriteCollectionData Collection
	{
		get
		{
			if (collection == null) collection = new tk2dSpriteCollectionData();
			return collection;
		}
	}

	/// <summary>The name of the sprite shown, for the host to read.</summary>
	public string spriteName
	{
		get { return spriteId >= 0 && spriteId < Collection.spriteNames.Count ? Collection.spriteNames[spriteId] : null; }
	}

	public int GetSpriteIdByName(string name) { return Collection.GetSpriteIdByName(name); }
}
