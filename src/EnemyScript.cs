/*
 * Drives an enemy that notices the player either by being within 10 units or by a fan of raycasts
 * across a 120 degree cone. Once it notices the player, it turns toward them, closes in, and
 * shoots whenever a fan ray reaches the player and the cooldown coroutine has reset. It stays
 * alert until the player is more than 20 units away. Each hit lowers its health; a hit that meets
 * or exceeds the remaining health spawns a corpse and destroys the enemy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    //rotating vision
    private float coneAngle = 120f;
    private float maxDistance = 100f;
    /// <summary>
    /// The cone is split into this many steps, and the loop casts numOfRays + 1 rays so both edges
    /// are included.
    /// </summary>
    private int numOfRays = 85;

    public Rigidbody rb;
    private GameObject player;

    //enemy move
    private float enemySpeed = 24f;
    private float distanceFromPlayerToAttack = 10f;
    /// <summary>
    /// Cooldown in seconds: 200 frames at 60 fps.
    /// </summary>
    private float attackCooldown = 200f / 60f;
    public GameObject deadBody;
    public SpriteRenderer enemyTexture;
    public Sprite enemyIdleTex;
    public Sprite enemyShootTex;

    //shooting
    public bool seenPlayer;
    public bool canAttack;
    public GameObject enemyBullet;

    //health
    private int enemyHealth = 50;

    void Awake()
    {
        player = GameObject.Find("Player");
        canAttack = true;
        rb = GetComponent<Rigidbody>();
        enemyTexture = GetComponentInChildren<SpriteRenderer>();
    }
    // Update is called once per frame
    void Update()
    {

        // Once the enemy has seen the player, it keeps chasing without checking vision each frame.
        if(seenPlayer)
        {
            MoveEnemy();
        }

        else
        {
            if(Vector3.Distance(transform.position, player.transform.position) < 10)
            {
                seenPlayer = true;
                MoveEnemy();
            }

            else
            {
                if(CheckVision())
                {
                    seenPlayer = true;
                    MoveEnemy();
                }
            }
        }

        // This runs after the spotting logic, so an enemy that sees the player through the cone
        // from more than 20 units loses track in the same frame, after one step of movement.
        if(Vector3.Distance(transform.position, player.transform.position) > 20)
        {
            seenPlayer = false;
        }
        
        if(seenPlayer)
        {
            Debug.DrawRay(transform.position, player.transform.position - transform.position, Color.red);
            DamagePlayer();
        }
        
    }

    public bool CheckVision()
    {
        Vector3 forward = transform.forward;
        Vector3 right = Quaternion.Euler(0, coneAngle * .5f, 0) * forward;
        Vector3 left = Quaternion.Euler(0, -coneAngle * .5f, 0) * forward;
        // interval is the chord from the right edge to the left edge divided into steps. Each ray
        // is a linear blend of the two edge vectors, so the rays are not evenly spaced in angle.
        Vector3 interval = (left - right) / numOfRays;

        
        
        for(int i = 0; i <= numOfRays; i++)
        {
            Debug.DrawRay(transform.position, left * maxDistance, Color.green);
            Debug.DrawRay(transform.position, right * maxDistance, Color.green);
            RaycastHit hit; 
            Vector3 curRay = right + interval * i;
            if (Physics.Raycast(transform.position, curRay, out hit, maxDistance))
            {
                if(hit.collider.gameObject.CompareTag("PlayerCollider"))
                    {
                        seenPlayer = true;
                        return true;
                    }
            }
        }   

        return false; 
    }

    public void MoveEnemy()
    {
        // Together, the two checks move the enemy only while it is at least 11 units away. At 10.5
        // the floored values match, and at 9 the second test fails.
        if(Mathf.FloorToInt(Vector3.Distance(transform.position, player.transform.position)) != Mathf.FloorToInt(distanceFromPlayerToAttack))
        {
            if (Vector3.Distance(transform.position, player.transform.position) > distanceFromPlayerToAttack)
            {
                rb.position = Vector3.MoveTowards(transform.position, player.transform.position, enemySpeed * Time.deltaTime);
            }
        }

        // Turns the facing toward the player by at most enemySpeed * deltaTime radians per frame.
        Vector3 playerDir = Vector3.RotateTowards(transform.forward, player.transform.position - transform.position, enemySpeed * Time.deltaTime, 0.0f);
        transform.rotation = Quaternion.LookRotation(playerDir);

    }

    public void DamagePlayer()
    {
        // The cone is cast again here, so an enemy that spotted the player by proximity fires only
        // when a ray actually reaches the player's collider.
        if(canAttack && CheckVision())
        {
            Instantiate(enemyBullet, transform.position, Quaternion.identity);
            canAttack = false;
            enemyTexture.sprite = enemyShootTex;
            AudioManager.instance.PlayAudioClip("enemyShoot", .3f, 1f);
            StartCoroutine(DamageCooldown());
        }
    }

    /// <summary>
    /// The first wait restores canAttack. The idle sprite returns after a further two thirds of the
    /// cooldown, about 2.2 seconds.
    /// </summary>
    public IEnumerator DamageCooldown()
    {
        // The wait is measured in scaled seconds.
        yield return new WaitForSeconds(attackCooldown);
        canAttack = true;
        yield return new WaitForSeconds(attackCooldown / 1.5f);
        enemyTexture.sprite = enemyIdleTex;
    }

    public void TakeDamage(int dmg)
    {
        // A lethal hit skips the subtraction and the damage sound; only the death sound plays.
        if(dmg >= enemyHealth)
        {
            Die();
        }

        else
        {
            enemyHealth -= dmg;
            // Random.Range with ints excludes the maximum, so only enemyDamage_0 to enemyDamage_2
            // are played.
            AudioManager.instance.PlayAudioClip("enemyDamage_" + UnityEngine.Random.Range(0, 3), 1f, 1f);
        }
    }

    public void Die()
    {
        
        Vector3 deadBodyPos = transform.position;
        deadBodyPos.y = .25f;
        Instantiate(deadBody, deadBodyPos, Quaternion.identity);
        AudioManager.instance.PlayAudioClip("enemyDie_" + UnityEngine.Random.Range(0, 3), 1, 1);
        Destroy(gameObject);
    }
}
