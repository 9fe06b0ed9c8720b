/*
 * Each physics step, rebuilds a six-point polygon collider from three cast origins and the latest
 * hit points of three LightRaycast rays, so the collider follows the lit area. Setting isOn to
 * false disables the collider.
 */
using UnityEngine;

public class CreateLightCollider : MonoBehaviour 
{
	public Transform Cast_01;
	public Transform Cast_02;
	public Transform Cast_03;

	public LightRaycast[] hitPoints;

	public PolygonCollider2D polygonCollider2d ;
	public Vector2[] points = new Vector2[6];

	public bool isOn = true;
	// Use this for initialization
	void Start ()
	{
		polygonCollider2d.pathCount = 6;
	}
	
	void FixedUpdate()
	{
		if(isOn)
		{
			polygonCollider2d.enabled = false;
			points[0] = Cast_01.position;
			points[1] = Cast_02.position;
			points[2] = Cast_03.position;
			
			//get the hitpoints
			points[3] = hitPoints[0].hitPoint;
			points[4] = hitPoints[1].hitPoint;
			points[5] = hitPoints[2].hitPoint;
			
			polygonCollider2d.SetPath(0, points);
			polygonCollider2d.enabled = true;
		}
		else
		{
			polygonCollider2d.enabled = false;
		}


	}
}
