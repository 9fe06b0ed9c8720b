/*
 * During a drag the spring joint is off and the body is kinematic; DragStopped turns both back.
 */
using UnityEngine;

public class DisableSpringOnDrag : MonoBehaviour {
	public SpringJoint2D SJ;
	public Rigidbody2D RB;
 
    private void DragStarted()
    {
		SJ.enabled = false;
		RB.isKinematic = true;
    }
 
	private void DragStopped()
	{
		SJ.enabled = true;
		RB.isKinematic = false;
	}
}
