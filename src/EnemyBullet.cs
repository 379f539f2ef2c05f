using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
    public Vector3 targetDir;
    private float speed = 2f;
    private int damage = 15;
    /// <summary>
    /// Counts frames, not seconds, so the bullet's lifetime depends on frame rate.
    /// </summary>
    private int lifespan = 0;

    private Transform player;


    // Start is called before the first frame update
    void Start()
    {
        player = PlayerManager.instance.gameObject.transform;
        // The vector is not normalized, so the bullet is faster the farther away it was fired
        // from.
        targetDir = player.transform.position - transform.position;
        // LookAt takes a world position, so the bullet looks at a point along its flight.
        transform.LookAt(transform.position + targetDir);
        
    }

    // Update is called once per frame
    void Update()
    {
        
        transform.position += targetDir * speed * Time.deltaTime;
        lifespan++;
        // Destroyed after 500 frames if it never hits anything.
        if (lifespan == 500)
        {
            Destroy(gameObject);
        }

    }

    private void OnCollisionEnter(Collision collision)
    {
        // Only the player and walls stop the bullet; other collisions are ignored.
        if (collision.collider.CompareTag("PlayerCollider"))
        {
            PlayerManager.instance.playerHealth.TakeDamage(damage);
            Destroy(gameObject);
        }

        else if (collision.collider.CompareTag("Wall"))
        {
            Destroy(gameObject);
        }
    }


}
