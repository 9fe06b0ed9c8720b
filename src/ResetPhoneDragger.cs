/*
 * While the ball is being dragged, leaving the min/max box respawns it and cancels the drag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResetPhoneDragger : MonoBehaviour {

	public float maxX;
	public float minX;
	public float maxY;
	public float minY;
	public EnableBallBehaviorOnDragStopped resetToPhone;

	public BallBehaviour BB;


	public DragObject DO;

	public bool beingDragged;

	void DragStarted(){
		beingDragged = true;
	}

	/// <summary>
	/// The flag clears 0.05 s after release, so the bounds still apply for a moment after the drop.
	/// </summary>
	void DragStopped(){
		if (beingDragged) {
			StartCoroutine (WaitWithBoolDisable ());
		}
	}
	IEnumerator WaitWithBoolDisable(){
		yield return new WaitForSeconds (.05f);
		beingDragged = false;

	}
	// Update is called once per frame
	void Update () {

		if (beingDragged) {
			if (BB.transform.position.x > maxX) {
				respawnNow ();
			}
			if (BB.transform.position.x < minX) {
				respawnNow ();
			}
			if (BB.transform.position.y > maxY) {
				respawnNow ();
			}
			if (BB.transform.position.y < minY) {
				respawnNow ();
			}
		}
	}

	/// <summary>
	/// Re-enables the behaviour before Respawn; one x check and one y check can both fire in the
	/// same frame, so this can run twice per frame.
	/// </summary>
	void respawnNow(){
		BB.enabled = true;
		BB.Respawn ();
		DO.CancelDrag ();
	}
}
