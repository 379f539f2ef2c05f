/*
 * Gives other scripts a static handle to the list of key objects the player has collected; each
 * key is recorded and then destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerInteract : MonoBehaviour
{
    public static PlayerInteract instance;
    public List<GameObject> keys = new List<GameObject>();
    void Awake()
    {
        instance = this;
    }

    public void PickupKey(GameObject key)
    {
        keys.Add(key);
        Destroy(key);
    }
}
