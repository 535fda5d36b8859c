using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BtLoadLevel : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            // The button's object name is saved as the scene to load. LoadLv reads it back from
            // "Level".
            PlayerPrefs.SetString("Level", transform.name);
            SceneManager.LoadScene("LoadGame");
        });
    }
}
