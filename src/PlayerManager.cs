/*
 * Collects the player's shooting, movement, health and look components in Awake, the look one from
 * a child. It exposes them through a static instance so other scripts can reach the player without
 * searching for it.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public static PlayerManager instance;
    public PlayerShooting playerShooting;
    public PlayerMovement playerMovement;
    public PlayerHealth playerHealth;
    public PlayerLook playerLook;


    void Awake()
    {
        playerShooting = gameObject.GetComponent<PlayerShooting>();
        playerMovement = gameObject.GetComponent<PlayerMovement>();
        playerHealth = gameObject.GetComponent<PlayerHealth>();
        playerLook = gameObject.GetComponentInChildren<PlayerLook>();
        instance = this;
    }
}
