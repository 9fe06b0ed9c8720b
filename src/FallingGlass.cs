/*
 * Pushes the body with a fixed force at a given point, then after one second makes it kinematic
 * and turns its polygon collider into a trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FallingGlass : MonoBehaviour {

	public Rigidbody2D RB;

	public Transform pos;

	public void ApplyForce(){
		RB.AddForceAtPosition (new Vector2 (8000, 2500), pos.position);

		StartCoroutine (DisableRB ());


	}
	IEnumerator DisableRB(){

		yield return new WaitForSeconds (1f);

		RB.isKinematic = true;
		GetComponent<PolygonCollider2D> ().isTrigger = true;
	}
}
