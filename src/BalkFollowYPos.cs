/*
 * Each physics step spaces the listed bars vertically from this object's local height, which is
 * remapped into a spacing; bar i goes to spacing × i + 0.44.
 */
using UnityEngine;

public class BalkFollowYPos : MonoBehaviour {

	public Transform[] balken;

	float yScale;

	float localYPos;

	void FixedUpdate () {

		localYPos = transform.localPosition.y;
		yScale = localYPos.Remap (1f, -2f, 0f, .8f);

		for (int i = 0; i < balken.Length; i++) {
			balken [i].transform.localPosition = new Vector3 (balken [i].transform.localPosition.x, yScale * i + .44f, balken [i].transform.localPosition.z);
		}

	}
}
