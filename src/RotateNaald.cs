/*
 * Toggles the needle on each call, alternating the turntable audio handoff and the animator's Erop
 * flag and playing the needle sound either way.
 */
using UnityEngine;

public class RotateNaald : MonoBehaviour {

	public OnTurnTable onTurnTable;
	public Animator anim;

	bool erop;

	public AudioClip needleSound;
	public void DraaiDeNaald(){

		if (!erop) {
			erop = true;
			onTurnTable.NaaldErop ();
			anim.SetBool ("Erop", true);
			SoundManager.instance.PlaySingle (needleSound);
		} else {
			erop = false;
			onTurnTable.NaaldEraf ();
			anim.SetBool ("Erop", false);
			SoundManager.instance.PlaySingle (needleSound);
		}
	}
}
