using UnityEngine;
using UnityEngine.UI;

public class DestoyOnTime : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Only the first Button among the children closes the popup. It destroys this whole
        // object.
        GetComponentInChildren<Button>().onClick.AddListener((() =>
        {
            Destroy(gameObject);
        }));
    }
}
