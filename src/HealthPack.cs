/*
 * On player contact, heals by 75, capped at 200 by Heal, and disappears. The pack is ignored while
 * health is already at 200.
 */
using UnityEngine;

public class HealthPack : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player") && PlayerManager.instance.playerHealth.playerHealth < 200)
        {
            AudioManager.instance.PlayAudioClip("eatFood", 1f, 1f);
            PlayerManager.instance.playerHealth.Heal(75);
            Destroy(gameObject);
        }
    }
}
