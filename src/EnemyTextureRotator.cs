/*
 * Turns the object each frame to face the player around the vertical axis only, since the look
 * direction's height is zeroed.
 */
using UnityEngine;

public class EnemyTextureRotator : MonoBehaviour
{
    private GameObject player;

    void Start()
    {
        player = PlayerManager.instance.gameObject;
    }
    // Update is called once per frame
    void Update()
    {
        Vector3 lookDir = player.transform.position - transform.position;
        lookDir.y = 0f;
        transform.rotation = Quaternion.LookRotation(lookDir); 
    }
}
