/*
 * Handles tutorial events. Seeing the butterfly freezes the player for 1.5 seconds and advances
 * the butterfly one second in. Finishing clears the checkpoint data, hides the player and
 * transitions to scene_run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialController : MonoBehaviour
{
    public ButterflyController Butterfly;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SeeButterflyEvent()
    {
        StartCoroutine(SeeButterfly());
    }

    IEnumerator SeeButterfly()
    {
        PlayerController.Instance.CanMove = false;
        PlayerController.Instance.CanJump = false;

        yield return new WaitForSeconds(1);
        Butterfly.NextTarget();
        yield return new WaitForSeconds(0.5f);

        PlayerController.Instance.CanMove = true;
        PlayerController.Instance.CanJump = true;
    }

    public void FinishedTutorial()
    {
        Debug.Log("TERMINOU!");
        Checkpoint.ClearData();
        PlayerController.Instance.gameObject.SetActive(false);
        SceneTransitionController.Instance.TransitionTo("scene_run");
    }
}
