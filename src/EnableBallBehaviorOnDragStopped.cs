/*
 * Switches a ball between drag mode and normal physics. While dragged, its behaviour is off,
 * gravity is zero, motion is cleared and its collider acts as a trigger; on release it is
 * reparented to the root with gravity 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnableBallBehaviorOnDragStopped : MonoBehaviour {

	public Rigidbody2D RB;
	public BallBehaviour BB;

	public CircleCollider2D CC;

	public Transform originalPos;

	void DragStarted(){
		SoundManager.instance.PlayInteractSound();
		BB.enabled = false;
		RB.gravityScale = 0;
		BB.RB.velocity = Vector2.zero;
		BB.RB.angularVelocity = 0;
		CC.isTrigger = true;

	}

	void DragStopped(){
		RB.transform.parent = transform.root;
		RB.gravityScale = 2;
		BB.enabled = true;
		BB.shouldRespawn = true;
		CC.isTrigger = false;
	}

	/// <summary>
	/// The position snaps at once, but the coroutine waits one frame before disabling the behaviour
	/// and restoring gravity and the solid collider.
	/// </summary>
	public void ResetPosToOriginal(){
		StartCoroutine (ResetWithDelay ());
		transform.position = originalPos.position;
	}
	IEnumerator ResetWithDelay(){
		yield return 0;
		BB.enabled = false;
		BB.shouldRespawn = false;
		RB.gravityScale = 2;
		CC.isTrigger = false;
	}
}
