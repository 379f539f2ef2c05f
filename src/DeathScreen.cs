/*
 * On load, hides the cursor, starts the looping death theme and stops the game theme. Pressing
 * Space stops the death theme, restarts the game theme and reloads the game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class DeathScreen : MonoBehaviour
{
    
    void Awake()
    {
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = false;
        AudioManager.instance.PlayAudioClip("deathTheme", .25f, 1f);
        AudioManager.instance.StopPlayingClip("theme");
        
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            AudioManager.instance.StopPlayingClip("deathTheme");
            AudioManager.instance.PlayAudioClip("theme", .35f, 1f);
            SceneManager.LoadScene("GameScene");

        }
    }
}
