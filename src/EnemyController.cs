using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public static EnemyController Instance;
    public GroundCheck GroundCheck;

    void Awake()
    {
        Instance = this;
    }
}
