/*
 * While DragObject reports a drag, gravity and the spring joint's pull are switched off so the
 * object follows the finger. On release, gravity returns and the spring is set to 20.
 */
using UnityEngine;

public class StopPhysicsOnDrag : MonoBehaviour 
{
	private Rigidbody RB; 
	private SpringJoint SJ;
	
	void Start()
	{
		RB = GetComponent<Rigidbody>();
		SJ = GetComponent<SpringJoint>();
	}
	
	void DragStarted()
	{
		RB.useGravity = false;
		SJ.spring = 0;
	}
	
	void DragStopped()
	{
		RB.useGravity = true;
		SJ.spring = 20;
	}
}
