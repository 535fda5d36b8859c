/*
 * Logs a message when a collider under a Player-tagged root enters this trigger.
 */
using UnityEngine;

public class DetectIsOutMap : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.root.CompareTag("Player"))
        {
            Debug.Log("调到地图外了");
        }
    }
}
