/*
 * Holds the player's health, starting at 200, and mirrors it to a slider and text whenever it
 * changes. Damage that meets or exceeds the remaining health loads the death scene.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
    public TextMeshProUGUI healthText;
    public Slider healthBar;
    public int playerHealth;

    void Awake()
    {
        AudioManager.instance.PlayAudioClip("startGame_" + UnityEngine.Random.Range(0, 3), 1f, 1f);
        healthBar = GameObject.Find("Health Bar").GetComponent<Slider>();
        playerHealth = 200;
    }

    public void UpdateHealthUI()
    {
        healthBar.value = playerHealth;
        healthText.text = healthBar.value.ToString();
    }

    public void Heal(int healAmount)
    {
        if(playerHealth + healAmount > 200)
        {
            playerHealth = 200;
        }

        else
        {
            playerHealth += healAmount;
        }
        UpdateHealthUI();
    }

    public void TakeDamage(int dmg)
    {
        Debug.Log("Damage Taken: " + dmg + " HP: " + playerHealth);
        // Damage equal to or above current health goes straight to Death without subtracting. With
        // 15 health, a 15 damage hit kills and the bar still shows 15.
        if (playerHealth > dmg)
        {
            playerHealth -= dmg;
            UpdateHealthUI();
        }
        else
        {
            Death();
        }
    }

    public void Death()
    {
        // Random.Range(0, 4) picks one of playerDeath_0 to playerDeath_3.
        AudioManager.instance.PlayAudioClip("playerDeath_" + UnityEngine.Random.Range(0, 4), 1f, 1f);
        UpdateHealthUI();
        SceneManager.LoadScene("DeathScene");
    }

}
