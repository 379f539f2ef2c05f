/*
 * Moves the player through the character controller using the horizontal and vertical axes
 * relative to facing, and keeps the player at height 1. It also drives the camera animator's
 * walking state and a half-second shake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMovement : MonoBehaviour
{
    public bool isMenuEnabled;

    public CharacterController controller;

    public Vector3 movement;

    public float playerSpeed;

    public Animator cameraAnimator;

    public bool isWalking;

    // Update is called once per frame
    void Update()
    {
        if (!isMenuEnabled)
        {
            Move();
        }
    }

    public void Move()
    {
        float moveX = Input.GetAxis("Horizontal");
        float moveZ = Input.GetAxis("Vertical");

        movement = transform.right * moveX + transform.forward * moveZ;

        movement.y = 0;

        controller.Move(movement * playerSpeed * Time.deltaTime);

        // isWalking is true only when the controller's actual resulting speed is above 10 units
        // per second.
        if(controller.velocity.magnitude > 10)
        {
            isWalking = true;
        }

        else
        {
            isWalking = false;
        }

        cameraAnimator.SetBool("isWalking", isWalking);

        Vector3 platform = transform.position;
        // Height is forced to 1 after every move, overriding any vertical change from the
        // controller.
        platform.y = 1;
        transform.position = platform;
    }

    public void Shake()
    {
        cameraAnimator.SetBool("isShaking", true);
        StartCoroutine(ShakeTime());
    }



    public IEnumerator ShakeTime()
    {
        yield return new WaitForSeconds(.5f);
        cameraAnimator.SetBool("isShaking", false);
    }
}
