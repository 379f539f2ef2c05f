/*
 * On player contact, plays a pickup sound and passes this object to the player's key list, which
 * records it and destroys it.
 */
using UnityEngine;

public class KeyHandler : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            AudioManager.instance.PlayAudioClip("keyPickup", 1f, 1f);
            PlayerInteract.instance.PickupKey(gameObject);
        }
    }
}
