/*
 * Puts the attached LineRenderer on sorting order 9 once, at Start.
 */
using DG.Tweening;
using UnityEngine;

public class SetRopeLayer : MonoBehaviour
{
    private void Start()
    {
        GetComponent<LineRenderer>().sortingOrder = 9;
    }
}
