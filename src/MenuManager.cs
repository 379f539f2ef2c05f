/*
 * Runs the in-game pause menu. Escape toggles pause, which freezes time through timeScale and sets
 * isMenuEnabled on the player's movement, look and shooting scripts so they skip their input
 * handling. While paused, the pointer picks resume, volume, sensitivity or return to main menu.
 * Choosing a slider hides the pointer, suspends pointer navigation and makes Enter close the
 * slider instead. The two Change...Value methods copy slider values into the global audio volume
 * and the mouse sensitivity.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public bool isPaused;

    public GameObject menuScreen;

    public GameObject pointer;
    public GameObject[] pointerPositions;

    public int currentPointIndex;

    public GameObject volumeSlider;
    public GameObject sensitivitySlider;
    public bool inSlider;

    // Start is called before the first frame update
    void Start()
    {
        // Applies the volume slider's starting value before the slider is hidden, so the global
        // volume matches it from the first frame.
        ChangeVolumeValue();
        menuScreen.SetActive(false);
        isPaused = false;
        sensitivitySlider.SetActive(false);
        volumeSlider.SetActive(false);
        Time.timeScale = 1;
        PlayerManager.instance.playerMovement.isMenuEnabled = false;
        PlayerManager.instance.playerLook.isMenuEnabled = false;
        PlayerManager.instance.playerShooting.isMenuEnabled = false;
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = false;
    }


    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ChangePauseState();
        }
        if (isPaused)
        {
            // Arrow and W/S keys stop moving the pointer while a slider is open.
            if (!inSlider)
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
            }

            if (Input.GetKeyDown(KeyCode.Return))
            {
                if (!inSlider)
                {
                    ChooseOption();
                }

                else
                {
                    // Enter closes the open slider and gives control back to the pointer.
                    LeaveSlider();
                }
            }   
        }

    }

    public void LeaveSlider()
    {
        inSlider = false;
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = false;
        sensitivitySlider.SetActive(false);
        volumeSlider.SetActive(false);
        pointer.SetActive(true);
    }

    public void ChangeVolumeValue()
    {
        AudioManager.instance.PlayAudioClip("slider", 1, 1);
        // The slider value is divided by 10, so a value of 5 gives a global volume of .5.
        AudioManager.instance.globalVolume = volumeSlider.GetComponent<Slider>().value / 10f;
        // Only the first source holding the theme is adjusted; other clips keep the volume they
        // started with until they are played again.
        if (AudioManager.instance.GetClip("theme") != null)
        {
            Debug.Log("Changed theme volume!");
            // Keeps the .35 factor the theme was started with.
            AudioManager.instance.GetClip("theme").volume = .35f * AudioManager.instance.globalVolume;
        }

        else
        {
            Debug.Log("Didnt find theme audioclip!");
        }
    }

    public void ChangeSensitivityValue()
    {
        AudioManager.instance.PlayAudioClip("slider", 1, 1);
        // For example, a slider value of 7.5 gives a sensitivity of 150.
        PlayerManager.instance.playerLook.mouseSens = sensitivitySlider.GetComponent<Slider>().value * 20;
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
        // The range follows the array length rather than a fixed bound.
        currentPointIndex = Mathf.Clamp(currentPointIndex, 0, pointerPositions.Length -1);
        pointer.transform.position = pointerPositions[currentPointIndex].transform.position;
        AudioManager.instance.PlayAudioClip("optionSelect", .5f, 1f);
    }

    public void ChooseOption()
    {
        AudioManager.instance.PlayAudioClip("optionChoose", .5f, 1f);
        if (currentPointIndex == 0)
        {
            // Choosing the first option unpauses the game.
            ChangePauseState();
            volumeSlider.GetComponent<Slider>().Select();
        }

        if(currentPointIndex == 1)
        {
            inSlider = true;
            pointer.SetActive(false);
            volumeSlider.SetActive(true);
            volumeSlider.GetComponent<Slider>().Select();
        }

        if(currentPointIndex == 2)
        {
            inSlider = true;
            pointer.SetActive(false);
            sensitivitySlider.SetActive(true);
            sensitivitySlider.GetComponent<Slider>().Select();
        }

        // Leaves the scene without unpausing, so timeScale stays 0 until a game scene's Start sets
        // it back to 1.
        if (currentPointIndex == 3)
        {
            AudioManager.instance.StopPlayingClip("theme");
            SceneManager.LoadScene("Scenes/MainMenu");
        }
    }

    public void ChangePauseState()
    {
        if(!isPaused)
        {
            Debug.Log("Game Paused");
            // With timeScale at 0, Time.deltaTime is 0, so movement scaled by it stops and scaled
            // WaitForSeconds cooldowns pause.
            Time.timeScale = 0;
            menuScreen.SetActive(true);
            isPaused = true;
            PlayerManager.instance.playerMovement.isMenuEnabled = true;
            PlayerManager.instance.playerLook.isMenuEnabled = true;
            PlayerManager.instance.playerShooting.isMenuEnabled = true;
        }

        else if (isPaused)
        {
            Debug.Log("Game Unpaused");
            Time.timeScale = 1;
            menuScreen.SetActive(false);
            isPaused = false;
            PlayerManager.instance.playerMovement.isMenuEnabled = false;
            PlayerManager.instance.playerLook.isMenuEnabled = false;
            PlayerManager.instance.playerShooting.isMenuEnabled = false;
            // Only unpausing re-hides the cursor; pausing leaves the cursor state as it was.
            Cursor.lockState = CursorLockMode.Confined;
            Cursor.visible = false;
        }
    }
}
