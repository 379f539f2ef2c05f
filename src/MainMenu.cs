/*
 * Runs the title screen. It starts the menu theme and moves a pointer over four fixed positions
 * with the arrow keys or W/S. On Enter, it loads the game, credits or controls scene, or quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject pointer;
    public GameObject[] pointerPositions;

    public int currentPointIndex;

    void Start()
    {
        AudioManager.instance.PlayAudioClip("menuTheme", .5f, 1);
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = false;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            ChangePointerLoc(true);
        }

        if (Input.GetKeyDown(KeyCode.W))
        {
            ChangePointerLoc(true);
        }

        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            ChangePointerLoc(false);
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            ChangePointerLoc(false);
        }

        if (Input.GetKeyDown(KeyCode.Return))
        {
            ChooseOption();
        }
    }

    public void ChangePointerLoc(bool isUp)
    {
        if (isUp)
        {
            currentPointIndex--;
        }

        else
        {
            currentPointIndex++;
        }
        // The range is fixed at 0 to 3, so pointerPositions needs at least four entries; pressing
        // up at 0 stays at 0.
        currentPointIndex = Mathf.Clamp(currentPointIndex, 0, 3);
        pointer.transform.position = pointerPositions[currentPointIndex].transform.position;
        AudioManager.instance.PlayAudioClip("optionSelect", .5f, 1f);
    }

    public void ChooseOption()
    {
        AudioManager.instance.PlayAudioClip("optionChoose", .5f, 1f);
        // These are separate ifs, but only one index can match, so at most one action runs.
        if (currentPointIndex == 0)
        {
            AudioManager.instance.StopPlayingClip("menuTheme");
            // The game theme starts before the load because the audio object persists across
            // scenes.
            AudioManager.instance.PlayAudioClip("theme", .35f, 1);
            SceneManager.LoadScene("Scenes/GameScene");
        }

        if(currentPointIndex == 1)
        {
            SceneManager.LoadScene("Scenes/CreditsScene");
        }
        if (currentPointIndex == 2)
        {
            SceneManager.LoadScene("Scenes/ControlsScene");
        }

        if(currentPointIndex == 3)
        {
            Application.Quit();
        }
    }
}
