using UnityEngine;
using UnityEngine.UI;

public class RefreshGolds : MonoBehaviour
{
    private Text _goldTxt;
    // Start is called before the first frame update
    private void Start()
    {
        _goldTxt = GetComponent<Text>();
    }

    // Update is called once per frame
    private void Update()
    {
        // Refreshes every tenth frame instead of every frame. A missing "Golds" key reads as 0.
        if (Time.frameCount % 10 == 0)
        {
            _goldTxt.text = PlayerPrefs.GetInt("Golds").ToString();
        }
    }
}
