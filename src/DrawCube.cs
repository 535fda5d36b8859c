/*
 * Draws a red one-unit wire cube gizmo at this object's position.
 */
using UnityEngine;

public class DrawCube : MonoBehaviour
{
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(transform.position, Vector3.one);
    }
}
