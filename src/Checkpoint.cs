/*
 * Marks a save point for the player. On scene start it shows the Deactive sprite. If PlayerPrefs
 * holds this Id for the active scene, it shows Active and spawns the player at SpawnPoint with the
 * camera on it. Each frame it shows the Actionable prompt while the player is close and able to
 * move. Pressing Action then runs a timed coroutine that locks the player, plays an animation and
 * particles, and saves this checkpoint.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    public GameObject PlayerPrefab;
    public Transform SpawnPoint;
    public int Id;
    private SpriteRenderer _spriteRenderer;

    public Sprite Active;
    public Sprite Deactive;

    public float Distance;

    public GameObject Actionable;

    public SpriteRenderer SpriteRenderer
    {
         // Looks the component up on first access and caches it; GetComponent runs again only
         // while the cached value is null.
         get { return _spriteRenderer ?? (_spriteRenderer = GetComponent<SpriteRenderer>()); }
    }

    public void Start()
    {
        SpriteRenderer.sprite = Deactive;

        // With no saved checkpoint, this checkpoint spawns no player.
        if (!PlayerPrefs.HasKey("checkpoint"))
            return;

        if (PlayerPrefs.GetInt("checkpoint") == Id)
        {
            // The scene check stops a checkpoint with the same Id in another scene from spawning
            // the player here.
            if (PlayerPrefs.GetString("checkpoint_scene") == SceneManager.GetActiveScene().name)
            {
                SpriteRenderer.sprite = Active;
                Spawn(PlayerPrefab);
            }
        }
    }

    public void Update()
    {
        if (PlayerController.Instance == null)
        {
            Actionable.SetActive(false);
            return;
        }

        if (!PlayerController.Instance.CanMove)
        {
            Actionable.SetActive(false);
            return;
        }

        var playerPos = PlayerController.Instance.transform.position;
        // Example: with Distance 2 and the checkpoint at (10, 5), the player's x must lie strictly
        // between 8 and 12, and y strictly between 3 and 5.
        var canActionate = playerPos.x > transform.position.x - Distance && playerPos.x < transform.position.x + Distance && Mathf.Abs(playerPos.y - (transform.position.y - 1)) < 1;
        Actionable.SetActive(canActionate);

        // The coroutine sets CanMove false, so from the next frame Update returns early and
        // further presses start no second run.
        if (InputController.Action && canActionate)
        {
            StartCoroutine(CheckpointRoutine());
        }
    }

    IEnumerator CheckpointRoutine()
    {
        PlayerController.Instance.PreventAnimation = true;
        PlayerController.Instance.Body.state.SetAnimation(0, "Xixizaum", false);
        var main = MainCameraController.Instance;
        main.DesiredSize = 3f;
        main.SizeSpeed = 0.1f;
        PlayerController.Instance.CanMove = false;
        PlayerController.Instance.CanJump = false;
        PlayerController.Instance.Right = PlayerController.Instance.transform.position.x > transform.position.x;
        // The waits add up to 2.0 seconds before control returns.
        yield return new WaitForSeconds(0.3f);
        SoundController.PlaySfx("pee");

        PlayerController.Instance.PeeParticle.Play();
        yield return new WaitForSeconds(0.8f);
        PlayerController.Instance.PeeParticle.Stop();
        yield return new WaitForSeconds(0.9f);
        PlayerController.Instance.PreventAnimation = false;
        PlayerController.Instance.Body.state.SetAnimation(0, "Idle", true);
        SpriteRenderer.sprite = Active;
        // Saving happens only after the full sequence, so stopping the coroutine early leaves the
        // previous checkpoint saved.
        SetCheckpoint(SceneManager.GetActiveScene().name, Id);

        main.DesiredSize = 5f;
        PlayerController.Instance.CanMove = true;
        PlayerController.Instance.CanJump = true;
    }

    

    public void Spawn(GameObject player)
    {
        var newPlayer = Instantiate(player, SpawnPoint.position, Quaternion.identity);
        MainCameraController.Instance.Target = newPlayer.transform;
        MainCameraController.Instance.FollowSpeed = 0.5f;
        MainCameraController.Instance.DesiredSize = 5f;
        MainCameraController.Instance.SizeSpeed = 0.1f;
        // Snapping the camera to the spawn point avoids a pan from its scene position.
        MainCameraController.Instance.transform.position = SpawnPoint.position;
    }

    public void SetCheckpoint(string sceneName, int checkpointId)
    {
        PlayerPrefs.SetInt("checkpoint", checkpointId);
        // The stored scene name comes from the active scene.
        PlayerPrefs.SetString("checkpoint_scene", SceneManager.GetActiveScene().name);
        PlayerPrefs.Save();
    }

    [ContextMenu("Clear Checkpoints")]
    public void ClearCheckpoints()
    {
        ClearData();
    }

    /// <summary>
    /// Being static, this can run without an instance; deleting both keys makes later Start calls
    /// treat every scene as having no saved checkpoint.
    /// </summary>
    public static void ClearData()
    {
        PlayerPrefs.DeleteKey("checkpoint");
        PlayerPrefs.DeleteKey("checkpoint_scene");
        PlayerPrefs.Save();
    }
}
