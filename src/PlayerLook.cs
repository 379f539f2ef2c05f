/*
 * Handles mouse look. Horizontal mouse motion yaws the player body, and vertical motion pitches
 * this camera transform between -90 and 90 degrees. Input is skipped while the pause menu flag is
 * set.
 */
using UnityEngine;

public class PlayerLook : MonoBehaviour
{

    public bool isMenuEnabled;

    public float mouseSens = 150f;

    private float xRotation = 0f;
    private float yRotation = 0f;

    public Transform playerObject;

    void Start()
    {
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = false;
    }
    void Update()
    {
        if(!isMenuEnabled)
        {
            Look();
        }
    }

    public void Look()
    {
        // The raw axis is scaled by deltaTime and mouseSens, so with the default 150, one unit of
        // mouse delta at 60 fps turns 2.5 degrees.
        float mouseX = Input.GetAxisRaw("Mouse X") * Time.deltaTime * mouseSens;
        float mouseY = Input.GetAxisRaw("Mouse Y") * Time.deltaTime * mouseSens;

        // Vertical pitch is accumulated and clamped.
        xRotation -= mouseY;
        
        xRotation = Mathf.Clamp(xRotation, -90, 90);

        // The camera pitches; yRotation is never changed, so it stays level sideways.
        transform.localRotation = Quaternion.Euler(xRotation, yRotation, 0);

        playerObject.Rotate(Vector3.up * mouseX);
    }
}
