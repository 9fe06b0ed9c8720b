/*
 * Turns on the hinge joint's motor when a collider named "Ball" enters this trigger; the motor
 * then stays on.
 */
using UnityEngine;

public class EnableMotor : MonoBehaviour 
{
	public HingeJoint2D HJ;
	private JointMotor2D JM;
	
	void Start()
	{
		JM = HJ.motor;
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.name == "Ball")
		{
			HJ.useMotor = true;
		}
	}
}
