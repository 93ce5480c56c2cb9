/*
 * Tests whether a sideways ray from origin, as long as the check point's x gap, hits wallMask. On
 * a hit it snaps origin so that the gap ends at the wall, and returns false.
 */
using UnityEngine;

public class WallCheck
{
    public static bool IsFree(Transform origin, Transform wallCheck, LayerMask wallMask, bool lookRight = true)
    {
        // The x gap to the check point, on either side, also serves as the ray length.
        var direction = Mathf.Abs(wallCheck.position.x - origin.position.x);
        var hit = Physics2D.Raycast(origin.position, (lookRight ? Vector2.right : Vector2.left), direction, wallMask);

        if(hit.collider == null)
        {
            Debug.DrawLine(origin.position, origin.position + (lookRight ? Vector3.right : Vector3.left) * direction, Color.green);
            return true;
        }

        // Example: looking right with a gap of 0.5, a hit at x 10 puts origin at x 9.5.
        var newX = lookRight ? hit.point.x - direction : hit.point.x + direction;

        origin.position = new Vector3(
            newX,
            origin.position.y,
            origin.position.z
        );
        Debug.DrawLine(origin.position, origin.position + (lookRight ? Vector3.right : Vector3.left) * direction, Color.red);
        return false;
    }
}
