/*
 * Shows the ball when this object enters the trigger named StekkerIngang, playing spawnSound, and
 * hides it again on exit.
 */
using UnityEngine;

public class StekkerScript : MonoBehaviour
{
    public GameObject ballParent, ballBig;

    public EnableBallBehaviorOnDragStopped phonePlace;

    public ResetPhoneDragger resetPhoneDragger;

    public OnTurnTable onTurnTable;

    bool isOnIngang;

    public bool dontDeactivate;

    public AudioClip spawnSound;

    private void OnTriggerEnter(Collider other)
    {
        if (other.name == "StekkerIngang")
        {
            SoundManager.instance.PlaySingle(spawnSound);
            SetBallActive();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.name == "StekkerIngang")
        {
            SetBallInActive();
        }
    }

    /// <summary>
    /// Activates ballParent, disables the BallBehaviour on ballBig and sets BB.RB.gravityScale to
    /// 2.
    /// </summary>
    void SetBallActive()
    {
        ballParent.SetActive(true);
        BallBehaviour BB = ballBig.GetComponent<BallBehaviour>();
        BB.enabled = false;
        BB.RB.gravityScale = 2;
    }

    void SetBallInActive()
    {
        // With dontDeactivate set, leaving the trigger keeps the ball showing and resets nothing.
        if (!dontDeactivate)
        {
            resetPhoneDragger.beingDragged = false;
            phonePlace.ResetPosToOriginal();
            onTurnTable.onTurnTable = false;
            onTurnTable.ResetTurnTable();
            // BallBehaviour is re-enabled before Respawn runs, and ballParent is hidden only
            // afterwards, so the respawn happens while the ball is still active.
            BallBehaviour BB = ballBig.GetComponent<BallBehaviour>();
            BB.enabled = true;
            BB.Respawn();
            BB.RB.gravityScale = 2;
            ballParent.SetActive(false);
        }
    }
}
