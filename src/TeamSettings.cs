/*
 * Team asset holding six colors for the team materials and a flag icon. Its short name is the
 * asset name in upper case, which views use as a label and in localization keys.
 */
using UnityEngine;
using RenvaTra.ProgrammableResource;
using RenvaTra.InCommon;

public class TeamSettings : PRScriptableObject
	{
		public Color color1;
		public Color color2;
		public Color color3;
		public Color color4;
		public Color color5;
		public Color color6;
		[SpriteProperty]
		public IconDefinition flagSprite;
	
		public string teamShortName
		{
			get
			{
				return name.ToUpper();
			}
		}
		
		public override void OnGenerate (OperationResultHandler pHandler)
		{
		}
	}
