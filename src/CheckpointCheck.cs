/*
 * Destroys this object at Start unless a saved checkpoint has an id equal to Id and a scene
 * matching the active one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckpointCheck : MonoBehaviour
{
    public int Id;

    private void Start()
    {
        if (!PlayerPrefs.HasKey("checkpoint"))
        {
            Destroy(gameObject);
            return;
        }

        if(PlayerPrefs.GetInt("checkpoint") != Id
        || PlayerPrefs.GetString("checkpoint_scene") != SceneManager.GetActiveScene().name)
            Destroy(gameObject);
    }
}
