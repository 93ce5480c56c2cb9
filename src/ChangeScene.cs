/*
 * Passes a scene name to the shared transition controller's TransitionTo.
 */
using UnityEngine;

public class ChangeScene : MonoBehaviour
{
    public void LoadScene(string scene)
    {
        SceneTransitionController.Instance.TransitionTo(scene);
    }
}
