/*
 * Has an empty Start and does nothing when attached.
 */
using UnityEngine;

public class FloatYRandom : MonoBehaviour {

    void Start () {
		
	}
	
}
