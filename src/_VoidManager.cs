using UnityEngine;

/// <summary>
/// Holds no behavior of its own.
/// </summary>
public class _VoidManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
