using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    public static PlayerController Instance;
    public bool CanMove = true;
    public bool CanJump = true;
    public bool PreventAnimation;
    public bool Right = true;
    public SkeletonAnimation Body;
    public ParticleSystem PeeParticle;
    public MoveSpeed Speed;
    public MoveState State;
    public Transform WallCheckPoint;
    public LayerMask WallMask;
    public float JumpForce = 10;
    private GroundCheck _groundCheck;

    void Awake()
    {
        Instance = this;
        _groundCheck = GetComponent<GroundCheck>();
    }

    /// <summary>
    /// Only the body is flipped, so the wall check point stays on the right.
    /// </summary>
    void Update()
    {
        var walking = false;
        var horizontal = InputController.Horizontal;
        if (CanMove && horizontal != 0)
        {
            Right = horizontal > 0;
            walking = WallCheck.IsFree(transform, WallCheckPoint, WallMask, Right);
            if (walking)
                transform.Translate(new Vector3(horizontal * Speed.GetSpeedForState(State) * Time.deltaTime, 0, 0));
        }

        if (CanJump && InputController.Jump && _groundCheck.IsGrounded)
            _groundCheck.Jump(JumpForce);

        var scale = Body.transform.localScale;
        scale.x = Mathf.Abs(scale.x) * (Right ? 1 : -1);
        Body.transform.localScale = scale;

        if (!PreventAnimation)
            PlayAnimation(walking ? "Walk" : "Idle");
    }

    void PlayAnimation(string name)
    {
        var current = Body.state.GetCurrent(0);
        if (current == null || current.Animation.Name != name)
            Body.state.SetAnimation(0, name, true);
    }

    public void Die()
    {
        CanMove = false;
        CanJump = false;
        SceneTransitionController.Instance.TransitionTo(SceneManager.GetActiveScene().name);
    }
}
