/*
 * Start and Update are empty, so attaching this adds no behaviour.
 */
using UnityEngine;

public class _VoidController : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
