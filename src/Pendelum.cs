/*
 * Has empty Start and Update methods and adds no behaviour.
 */
using UnityEngine;

public class Pendelum : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
