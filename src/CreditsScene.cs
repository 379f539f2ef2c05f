/*
 * On entering the credits, stops the menu and game themes; pressing Escape returns to the main
 * menu and stops the victory theme.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CreditsScene : MonoBehaviour
{
    void Awake()
    {
        AudioManager.instance.StopPlayingClip("menuTheme");
        AudioManager.instance.StopPlayingClip("theme");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("Scenes/MainMenu");
            AudioManager.instance.StopPlayingClip("victoryTheme");
        }
    }
}
