/*
 * Serializable sprite reference; Apply sets the given sprite to this collection entry.
 */
using System;
using UnityEngine;

[Serializable]
public class IconDefinition
{
    public int spriteDefinitionID;
	public tk2dSpriteCollectionData collection;

	public void Apply(tk2dSprite pSprite)
	{
		pSprite.SetSprite(collection, spriteDefinitionID);
	}
}
