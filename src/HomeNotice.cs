using UnityEngine;

public class HomeNotice : MonoBehaviour
{
    private Camera cam;
    void Start()
    {
        // Cached once at Start, so the notice keeps facing this camera even if the main camera
        // changes later.
        cam = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        ALNOZO.BillboardEffect(transform, cam);
    }
}
