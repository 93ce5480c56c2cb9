/*
 * On scene start, destroys every object in DisableOnCheckpoint, but only when the saved checkpoint
 * belongs to the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckpointsController : MonoBehaviour
{
    public static CheckpointsController Instance;
    public GameObject[] DisableOnCheckpoint;
    void Start()
    {
        if (!PlayerPrefs.HasKey("checkpoint") || (PlayerPrefs.GetString("checkpoint_scene") != SceneManager.GetActiveScene().name))
        {
            return;
        }

        foreach (var o in DisableOnCheckpoint)
        {
            Destroy(o);
        }
    }
}
