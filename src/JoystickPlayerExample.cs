/*
 * Each physics step adds a velocity change to rb from the joystick's world-space XZ direction
 * times speed and fixedDeltaTime. With full forward input, speed 10 and fixedDeltaTime 0.02,
 * forward velocity grows by 0.2 per step.
 */
using UnityEngine;


public class JoystickPlayerExample : MonoBehaviour
{
    public float speed;
    public VariableJoystick variableJoystick;
    public Rigidbody rb;

    public void FixedUpdate()
    {
        Vector3 direction = Vector3.forward * variableJoystick.Vertical + Vector3.right * variableJoystick.Horizontal;

        rb.AddForce(direction * speed * Time.fixedDeltaTime,ForceMode.VelocityChange);
    }
}
