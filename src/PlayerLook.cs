using UnityEngine;

public class PlayerLook : MonoBehaviour
{

    public bool isMenuEnabled;

    /// <summary>
    /// Changed by the pause menu sensitivity slider.
    /// </summary>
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
        float mouseX = Input.GetAxisRaw("Mouse X") * Time.deltaTime * mouseSens;
        float mouseY = Input.GetAxisRaw("Mouse Y") * Time.deltaTime * mouseSens;

        // Vertical pitch is accumulated and clamped but never applied to the transform.
        xRotation -= mouseY;
        
        xRotation = Mathf.Clamp(xRotation, -90, 90);

        // Only yRotation is applied, which is never changed, so this only resets the local
        // rotation.
        transform.localRotation = Quaternion.Euler(0, yRotation, 0);

        // Horizontal look turns the whole player body.
        playerObject.Rotate(Vector3.up * mouseX);
    }
}
