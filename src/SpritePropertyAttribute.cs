using UnityEngine;


/// <summary>
/// PropertyDrawer Component
/// </summary>
public class SpritePropertyAttribute : PropertyAttribute
{

}
