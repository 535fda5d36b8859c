using UnityEngine;
using UnityEngine.UI;

public class UIFollow : MonoBehaviour
{
    private Camera cam;
    public Vector2 offset;
    public RectTransform recTransform;
    public Transform target;
    private Vector2 screenPosition;
    public Canvas parentCanvas;

    // Start is called before the first frame update
    void Start()
    {
        cam = Camera.main;

        // Reparenting to the canvas keeps the world position, so Update's screen-space position
        // applies within that canvas.
        recTransform.SetParent(parentCanvas.transform);
    }

    // Update is called once per frame
    void Update()
    {
        screenPosition = cam.WorldToScreenPoint(target.position);

        // The offset is in screen pixels and is applied after projection, every frame.
        recTransform.position = screenPosition + offset;
    }
}
