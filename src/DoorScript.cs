/*
 * Slides a door down by four units while the player is within 6.5 units horizontally, and back up
 * when they move away. A door that needs a key tints its first child to the key's colour and opens
 * only once that key object is in the player's collected keys. Without the key, it plays the
 * locked sound only the first time the player comes near.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour
{
    private GameObject player;
    private bool playedLockedSound;
    public bool requiresKey;
    public GameObject key;
    public Vector3 posWhenOpen;
    public Vector3 originalLoc;

    void Awake()
    {

        if (requiresKey)
        {
            transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = key.GetComponent<SpriteRenderer>().color;
        }

        else
        {
            Destroy(transform.GetChild(0).gameObject);
        }

        player = GameObject.Find("Player");

        originalLoc = transform.position;
        posWhenOpen = transform.position;
        posWhenOpen.y -= 4;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 playerLoc = player.transform.position;
        Vector3 thisLoc = transform.position;
        // Both heights are set equal so the distance check ignores any vertical offset.
        playerLoc.y = 1;
        thisLoc.y = 1;
        if (Vector3.Distance(playerLoc, thisLoc) < 6.5F)
        {
            if (!requiresKey)
            {
            OpenDoor();
            }

            else if (PlayerInteract.instance.keys.Contains(key))
            {
            OpenDoor();
            }

            else if(!playedLockedSound)
            {
            AudioManager.instance.PlayAudioClip("doorLocked", 1f, 1f);
            playedLockedSound = true;
            }    
        }

        else
        {
            CloseDoor();
        }
    }

    public void OpenDoor()
    {
       // The open sound plays only on the frame the door leaves its closed spot, not on every
       // frame of movement.
       if(transform.position == originalLoc)
       {
        AudioManager.instance.PlayAudioClip("doorOpen", 1f, 1f);
       }
       transform.position = Vector3.MoveTowards(transform.position, posWhenOpen, 6.5F * Time.deltaTime);
    }

    public void CloseDoor()
    {
        if(transform.position == posWhenOpen)
        {
            AudioManager.instance.PlayAudioClip("doorClose", 1f, 1f);
        }
        transform.position = Vector3.MoveTowards(transform.position, originalLoc, 6.5F * Time.deltaTime);
    }
}
