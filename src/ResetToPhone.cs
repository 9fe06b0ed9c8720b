/*
 * When respawned, returns the linked drag object to its original position.
 */
using UnityEngine;

public class ResetToPhone : MonoBehaviour {

	public BallBehaviour BB;

	public EnableBallBehaviorOnDragStopped EB;

	void Respawned(){

		EB.ResetPosToOriginal ();

	}
}
