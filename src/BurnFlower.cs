/*
 * Extends the light ray so that a hit on a child of an object named "Bloem" grows that FlowerState
 * and shows smoke at the hit point. The smoke hides once timeLeft, reset to 2 seconds on each such
 * hit, runs out.
 */
using UnityEngine;

public class BurnFlower : LightRaycast 
{
	public float timeLeft;
	public GameObject smoke;
	private FlowerState flower;
	private float respawnTime= 2;
	
	
	
	public override void CheckHit(RaycastHit2D _hit)
	{
		if(_hit.transform.parent)
		{
			if(_hit.transform.parent.name =="Bloem") 
			{
				timeLeft =respawnTime;
				if(!flower)
				{
					flower = _hit.transform.parent.GetComponent<FlowerState>();
				}
				if(smoke)
				{
					smoke.SetActive(true);
					smoke.transform.position = _hit.point;
				}
				flower.Grow();
			}
		}
		else
		{
			if(smoke)
			{
				
			}
			// A hit on an object with no parent pauses the cached flower.
			if(flower)
			{
				flower.StopGrow();
			}
		}
	}
	
	
	public override void Update () 
	{
		base.Update();
		if(smoke)
		{
			timeLeft -= Time.deltaTime;
			if(timeLeft < 0)
			{
				smoke.SetActive(false);
			}
		}
	}
}
