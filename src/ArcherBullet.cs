/*
 * Moves a projectile in a straight line toward the spot the player stood on when it spawned. It
 * damages the player on contact, and removes itself when it reaches that spot or touches anything
 * not tagged as an enemy.
 */
using UnityEngine;

public class ArcherBullet : MonoBehaviour
{

    private Vector3 targetPos;
    private Vector3 startingPos;
    private Vector3 direction;
    private float bulletSpeed = 6.5f;
    private int bulletDamage = 65;

    // Start is called before the first frame update
    void Start()
    {
        // The target is sampled only once, so the bullet does not follow the player after it
        // starts.
        targetPos = PlayerManager.instance.gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position != targetPos)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPos, bulletSpeed * Time.deltaTime);
        }

        else
        {
            Explode();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log(other);

        if (other.CompareTag("PlayerCollider"))
        {
            PlayerManager.instance.playerHealth.TakeDamage(bulletDamage);
        }

        else if (!other.CompareTag("Enemy"))
        {
            Explode();
        }
    }

    private void Explode()
    {
        Destroy(gameObject);
    }
}
