/*
 * Plays the animationName state on the Animator of any object named PlankParent that enters this
 * trigger.
 */
using UnityEngine;

public class PlayAnimationOnTrigger : MonoBehaviour
{

    public string animationName;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlankParent")
        {
            other.gameObject.GetComponent<Animator>().Play(animationName);
        }
    }
}
