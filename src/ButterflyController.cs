using UnityEngine;

public class ButterflyController : MonoBehaviour
{
    public static ButterflyController Instance;
    public Transform[] Targets;
    public int CurrentTarget;
    public float Speed = 2;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, Targets[CurrentTarget].position, Speed * Time.deltaTime);
    }

    public void NextTarget()
    {
        CurrentTarget = Mathf.Min(CurrentTarget + 1, Targets.Length - 1);
    }
}
