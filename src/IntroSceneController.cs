/*
 * Runs the intro, in which a truck bump drops the pet box and jump presses punch it until it
 * breaks and releases the player. Start chooses which trigger sets are active from the saved
 * checkpoint. BoxSequence opens punching, and Update consumes it until PetBox reaches MaxPunches.
 * It then spawns the player and hands the camera over through FollowPlayer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IntroSceneController : MonoBehaviour
{
    public Transform TruckTransform;
    public PetBoxController PetBox;
    public float BoxSize;
    public float BoxSizeSpeed;
    public float BoxTargetSpeed;
    public GameObject[] IntroTrigger;
    public GameObject[] TutorialTriggers;
    public bool CanPunch = false;
    public GameObject PlayerPrefab;
    public SpriteRenderer PunchButtonSprite;

    private void Start()
    {
        CanPunch = false;

        // With a checkpoint saved in this same scene, the intro is skipped: the butterfly target
        // becomes 4 and both trigger sets are enabled. Otherwise only the intro triggers are on.
        if (PlayerPrefs.HasKey("checkpoint"))
        {
            if (PlayerPrefs.GetString("checkpoint_scene") ==
                SceneManager.GetActiveScene().name)
            {
                ButterflyController.Instance.CurrentTarget = 4;
                foreach (GameObject trigger in IntroTrigger)
                {
                    trigger.SetActive(true);
                }

                foreach (GameObject trigger in TutorialTriggers)
                {
                    trigger.SetActive(true);
                }
                return;
            }
        }

        foreach (GameObject trigger in IntroTrigger)
        {
            trigger.SetActive(true);
        }

        foreach (GameObject trigger in TutorialTriggers)
        {
            trigger.SetActive(false);
        }
    }

    private void Update()
    {
        // Punching is driven by the jump input and stays open only from BoxSequence until the box
        // breaks.
        if (CanPunch && InputController.Jump)
        {
            PetBox.Punch();
            PunchButtonSprite.enabled = true;
            // Punch has already incremented Punches, so with MaxPunches at 10 the tenth press
            // breaks the box instead of playing the punch sound.
            if (PetBox.Punches >= PetBox.MaxPunches)
            {
                SoundController.PlaySfx("box_break");
                CanPunch = false;
                // The player spawns at the box position and is launched by a jump of 20 while the
                // camera switches to follow it.
                var player = Instantiate(PlayerPrefab, PetBox.transform.position, Quaternion.identity);
                FollowPlayer(player.transform);
                player.GetComponent<GroundCheck>().Jump(20);

                PetBox.Body.enabled = false;
                PetBox.DestroyParticle.Play();

                MainCameraController.ShakeTime = 1f;
                Destroy(PetBox.gameObject, 2);
                PunchButtonSprite.enabled = false;
            }
            else
            {
                SoundController.PlaySfx("box_punch");
            }
        }
    }


    public void BumpSequence()
    {
        var position = TruckTransform.position;
        // The box goes to a fixed height 0.3 units behind the truck's x and is then activated,
        // which lets its Start apply the launch.
        position.y = -0.76f;
        position.x -= 0.3f;
        PetBox.transform.position = position;

        PetBox.gameObject.SetActive(true);
    }

    public void BoxSequence()
    {
        var camera = MainCameraController.Instance;
        camera.DesiredSize = BoxSize;
        camera.SizeSpeed = BoxSizeSpeed;

        camera.Target = PetBox.transform;
        camera.FollowSpeed = BoxTargetSpeed;

        foreach (GameObject trigger in IntroTrigger)
        {
            trigger.SetActive(false);
        }

        foreach (GameObject trigger in TutorialTriggers)
        {
            trigger.SetActive(true);
        }

        TruckTransform.GetComponent<TruckController>().VolumeDown();

        CanPunch = true;
        StartCoroutine(PunchButton());
    }

    /// <summary>
    /// The punch hint shows up one second after punching becomes allowed, unless the box broke.
    /// </summary>
    public IEnumerator PunchButton()
    {
        yield return new WaitForSeconds(1);
        PunchButtonSprite.enabled = CanPunch;
    }

    public void FollowPlayer(Transform player)
    {
        var camera = MainCameraController.Instance;
        camera.Target = player;

        camera.FollowSpeed = 0.4f;
        camera.DesiredSize = 5;
        camera.SizeSpeed = 0.2f;
    }
}
