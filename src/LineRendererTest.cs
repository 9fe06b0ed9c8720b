/*
 * Draws a line through a parent's transforms and refreshes the vertex positions each physics step.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineRendererTest : MonoBehaviour {

	public Transform nodeParent;
	public LineRenderer LR;

	public List<Transform> nodeList = new List<Transform>();

	// Use this for initialization
	void Awake () {
		// GetComponentsInChildren includes nodeParent itself, so the parent is the first point;
		// the list is built once, so children added later are never drawn.
		Transform[] nodes = nodeParent.GetComponentsInChildren<Transform> ();
		foreach (Transform node in nodes) {
			nodeList.Add(node);
		}

		LR.positionCount = nodeList.Count;
	}
	
	void FixedUpdate () {
		
		for (int i = 0; i < nodeList.Count; i++) {
			
			LR.SetPosition (i, nodeList [i].position);
		}
	}
}
