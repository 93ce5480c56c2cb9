/*
 * Static wrappers over Unity's input manager: smoothed movement axes in -1 to 1, and buttons that
 * are true only on their press frame.
 */
using UnityEngine;

public class InputController : MonoBehaviour
{
    public static float Horizontal { get { return Input.GetAxis("Horizontal"); } }
    public static float Vertical { get { return Input.GetAxis("Vertical"); } }
    public static bool Jump { get { return Input.GetButtonDown("Jump"); } }
    public static bool Action { get { return Input.GetButtonDown("Action"); } }
}
