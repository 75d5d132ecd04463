/*
 * First-person look control from touches dragged on the right half of the screen, with the mouse
 * as a fallback when there are no touches. Horizontal movement yaws this transform, and vertical
 * movement pitches cameraTransform.
 */
using UnityEngine;

public class MobileFPSController : MonoBehaviour
{
    [Header("Look Settings")]
    public float lookSpeed = 2f;
    [Range(0.5f, 3.5f)] public float touchLookSensitivity = 1.5f;

    [Range(0, 0.5f)] public float deadZone = 0.15f;
    public Transform cameraTransform;

    /// <summary>
    /// This is the accumulated camera pitch in degrees, kept between -90 and 90.
    /// </summary>
    float rotationX = 0f;

    void Update()
    {
        HandleLook();
    }

    void HandleLook()
    {
        // --- Touch input ---
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                // Each moving touch on the right half adds its own rotation, so two such touches
                // turn the view twice.
                if (touch.phase == TouchPhase.Moved && touch.position.x > Screen.width / 2)
                {
                    float deltaX = touch.deltaPosition.x * lookSpeed * touchLookSensitivity * Time.deltaTime;
                    float deltaY = touch.deltaPosition.y * lookSpeed * touchLookSensitivity * Time.deltaTime;

                    ApplyLook(deltaX, deltaY);
                }
            }
        }
        // --- Mouse fallback ---
        else if (Input.GetMouseButton(0) && Input.mousePosition.x > Screen.width / 2)
        {
            // The factor of 100 brings the mouse axis values to a usable rotation speed.
            float mouseX = Input.GetAxis("Mouse X") * lookSpeed * Time.deltaTime * 100f;
            float mouseY = Input.GetAxis("Mouse Y") * lookSpeed * Time.deltaTime * 100f;

            ApplyLook(mouseX, mouseY);
        }
    }

    void ApplyLook(float deltaX, float deltaY)
    {
        // Horizontal rotation
        transform.Rotate(0, deltaX, 0);

        // Vertical rotation
        rotationX -= deltaY;
        // Clamping stops the camera flipping over: a pitch of 85 with a deltaY of -10 ends at 90,
        // not 95.
        rotationX = Mathf.Clamp(rotationX, -90f, 90f);
        cameraTransform.localRotation = Quaternion.Euler(rotationX, 0, 0);
    }
}
