/*
 * Forwards bandAidOver calls to the linked BandAid's ShowNewBandAid.
 */
using UnityEngine;

public class BandAidTrigger : MonoBehaviour
{
	public BandAid bandAid;

	public void bandAidOver()
	{
		bandAid.ShowNewBandAid();
	}
}
