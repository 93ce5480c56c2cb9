using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTransitionController : MonoBehaviour
{
    public static SceneTransitionController Instance;
    public SpriteRenderer Fade;
    public float Duration = 0.5f;

    void Awake()
    {
        Instance = this;
    }

    public void TransitionTo(string scene)
    {
        Fade.DOFade(1, Duration).OnComplete(() => SceneManager.LoadScene(scene));
    }
}
