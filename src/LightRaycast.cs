/*
 * Casts a 2D ray every frame along the object's local up axis, limited by ignoreMask, stores where
 * it hits, and passes the hit to CheckHit, which subclasses override.
 */
using UnityEngine;

public class LightRaycast : MonoBehaviour 
{
	
	public  LayerMask ignoreMask;
	
	private RaycastHit2D hit;
	public Vector2 hitPoint;
	
	
	
	
	
	public virtual void Update () 
	{
		hit = Physics2D.Raycast(transform.position, transform.TransformDirection(Vector2.up), Mathf.Infinity,ignoreMask);
		
		Debug.DrawLine(transform.position, hitPoint, Color.green);
		if(hit.collider !=null)
		{
			// When nothing is hit, hitPoint keeps its last value and CheckHit is not called.
			hitPoint = hit.point;
			CheckHit(hit);
		}
	}
	
	
	
	public virtual void CheckHit(RaycastHit2D _hit) {}
	
}
