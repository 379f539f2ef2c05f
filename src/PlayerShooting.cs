/*
 * Fires a hitscan shot along the main camera's forward direction on left click, limited by a
 * half-second cooldown and blocked while paused. The tag of the hit decides the result: enemies
 * take damage and bleed, and walls show debris. Each hit on the nuke shakes the camera, and the
 * fifth plays its explosion and the victory theme, then loads the nuke scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerShooting : MonoBehaviour
{
    public bool isMenuEnabled;

    /// <summary>
    /// Two hits kill a 50 health enemy, since the 2nd meets remaining health.
    /// </summary>
    private int playerDamage = 25;

    public GameObject debrisParticles;
    public GameObject bloodParticles;
    public GameObject nukeParticles;
    public GameObject nukeStateParticles;


    public Image gunTexture;

    public Sprite gunIdle;
    public Sprite gunShoot;

    public bool canShoot;
    public RaycastHit hit;

    private int shotAtNuke;


    void Awake()
    {
        canShoot = true;
    }

    
    // Update is called once per frame
    void Update()
    {   
        if (Input.GetMouseButtonDown(0) && canShoot && !isMenuEnabled)
        {
            Shoot();
        }
        
    }

    private void Shoot()
    {
        // The cooldown clears canShoot at once, then after .5 seconds restores it and the idle gun
        // sprite.
        StartCoroutine(GunCooldown());
        gunTexture.sprite = gunShoot;
        AudioManager.instance.PlayAudioClip("gunShoot", 1f, 1f);
            // The ray has infinite range and stops at the first collider; colliders with any other
            // tag absorb the shot with no effect.
            if(Physics.Raycast(Camera.main.gameObject.transform.position, Camera.main.gameObject.transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity))
            {
                if(hit.collider.gameObject.CompareTag("Enemy"))
                {
                    // This expects the collider tagged Enemy to carry EnemyScript on the same
                    // object.
                    hit.collider.GetComponent<EnemyScript>().TakeDamage(playerDamage);
                    Instantiate(bloodParticles, hit.point, Quaternion.identity);
                }

                else if(hit.collider.gameObject.CompareTag("Wall"))
                {
                    Instantiate(debrisParticles, hit.point, Quaternion.identity);
                }

                else if (hit.collider.gameObject.CompareTag("Nuke"))
                {
                    Instantiate(nukeParticles, hit.point, Quaternion.identity);
                    Instantiate(nukeStateParticles, hit.point, Quaternion.identity);
                    PlayerManager.instance.playerMovement.Shake();
                    shotAtNuke++;
                    AudioManager.instance.PlayAudioClip("nukeHurt", 1f, 1f);
                    // The count lives on this component, so it starts from zero again whenever the
                    // scene reloads.
                    if (shotAtNuke == 5)
                    {
                        AudioManager.instance.PlayAudioClip("nukeExplode", 1.5f, 1f);
                        // victoryTheme contains "theme", so it loops until something stops it, as
                        // the credits scene does on Escape.
                        AudioManager.instance.PlayAudioClip("victoryTheme", 1f, 1f);
                        SceneManager.LoadScene("Scenes/NukeScene");
                    }
                }
            }
    }

    public IEnumerator GunCooldown()
    {
        canShoot = false;
        yield return new WaitForSeconds(.5F);
        gunTexture.sprite = gunIdle;
        canShoot = true;
    }

}
