/*
 * Scrolls one material's texture offset in steps. Each frame the offset moves by uvAnimationRate
 * until its y falls below the current target. It then pauses for delay seconds and lowers the
 * target by one fixed step.
 */
using UnityEngine;

public class AnimatedUVs : MonoBehaviour
{
	public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
	public string textureName = "_MainTex";
	public int delay=1;
	
	Vector2 uvOffset = Vector2.zero;
	float adDistance;
	float target;
	float timer;
	public int materialIndex;
	

	void Start()
	{
		adDistance = -0.084f;
		target = 0;
	}
		
	void LateUpdate()
	{
		MoveUV();		
	}
	
	void MoveUV()
	{	
		if(uvOffset.y >=target)
		{			
			uvOffset += (uvAnimationRate * Time.deltaTime);		
			 
			// After seven steps the limit is 7 × -0.084 = -0.588; once y passes it, the offset and
			// target both return to zero.
			if (uvOffset.y< (adDistance*7))
			{
				uvOffset.y=0;
				target=0;
			}
			
			renderer.materials[materialIndex].SetTextureOffset( textureName, uvOffset );
		}
		else 
		{
			// timer holds the time the pause began, and 0 marks that no pause is running.
			if (timer==0)
				timer = Time.time;
			if (Time.time>timer+delay)
			{
				target+=adDistance;	
				timer=0;
			}
		}
	}	
}
