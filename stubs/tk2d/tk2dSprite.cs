// Stand-ins for 2D Toolkit's sprites: tk2dSpriteCollectionData (named sprite definitions), tk2dBaseSprite / tk2dSprite
// (the sprite shown, its colour and scale; nothing is drawn) and tk2dTextMesh (its text and colour). The namespace
// tk2dRuntime.TileMap is here because six views import it; they use nothing from it.
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSpriteCollectionData : Object
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

	public int GetSpriteIdByName(string pName)
	{
		return System.Array.FindIndex(spriteDefinitions, p => p.name == pName);
	}
}

[RequireComponent(typeof(Renderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection { get; set; }
	public int spriteId { get; private set; }
	public Color color { get; set; } = Color.white;
	public Vector3 scale { get; set; } = Vector3.one;

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return Collection.spriteDefinitions[spriteId]; }
	}

	public bool SetSprite(string pName)
	{
		return SetSprite(Collection, Collection.GetSpriteIdByName(pName));
	}

	public bool SetSprite(tk2dSpriteCollectionData pCollection, int pSpriteId)
	{
		Collection = pCollection;
		spriteId = pSpriteId;
		return pSpriteId >= 0;
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text { get; set; } = string.Empty;
	public Color color { get; set; } = Color.white;
}

namespace tk2dRuntime.TileMap
{
	internal static class ImportedNamespace
	{
	}
}
