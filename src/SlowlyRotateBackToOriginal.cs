/*
 * Returns a 2D body to its starting local rotation once it has stopped spinning. Starting two
 * seconds after Start, CheckVelocity runs every second. If angular velocity is zero and the
 * rotation differs from the start, it launches RotateBack every 0.01 s. Each RotateBack call moves
 * 5% toward the start, and it cancels itself once within 0.01 degrees or when the body spins
 * again.
 */
using UnityEngine;

public class SlowlyRotateBackToOriginal : MonoBehaviour
{
    Vector3 originalRotation;

    Rigidbody2D RB;

    void Start()
    {
        RB = GetComponent<Rigidbody2D>();
        originalRotation = transform.localEulerAngles;
        InvokeRepeating("CheckVelocity", 2, 1);
    }

    void CheckVelocity()
    {
        float angularVelocity = Mathf.Abs(RB.angularVelocity);
        // The test is for exactly zero, so any leftover spin, however small, puts off the return
        // until a later check.
        if (angularVelocity == 0 && Quaternion.Angle(transform.localRotation, Quaternion.Euler(originalRotation)) > 0.01f)
        {
            InvokeRepeating("RotateBack", 0, 0.01f);
        }
    }

    void RotateBack()
    {
        float angularVelocity = Mathf.Abs(RB.angularVelocity);
        if (Quaternion.Angle(transform.localRotation, Quaternion.Euler(originalRotation)) < 0.01f || angularVelocity != 0)
        {
            CancelInvoke("RotateBack");
        }
        else
        {
            transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(originalRotation), 0.05f);
        }
    }
}
