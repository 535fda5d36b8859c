/*
 * Hides its own GameObject in Start, so it begins inactive.
 */
using UnityEngine;


public class ShopCtl : MonoBehaviour
{
    void Start()
    {
        transform.gameObject.SetActive(false);
    }
}
