/*
 * Every frame, shows or hides this power marker by its name ("1" or "2") to match the
 * PlayerPowerRank saved in PlayerPrefs.
 */
using UnityEngine;

public class UpPowerAmount : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        CheckLv();
    }

    // Update is called once per frame
    void Update()
    {
        CheckLv();
    }

    private void CheckLv()
    {
        // A missing key reads as 0. Other values, such as 3, leave the scale unchanged.
        switch (PlayerPrefs.GetInt("PlayerPowerRank"))
        {
            case 0:
            {
                if (transform.name == "1" || transform.name == "2")
                {
                    transform.localScale = Vector3.zero;
                }
            }
                break;
            case 1:
            {
                // At rank 1 only "1" is shown, and any other name, including "2", is hidden.
                if (transform.name == "1")
                {
                    transform.localScale = Vector3.one;
                }
                else
                {
                    transform.localScale = Vector3.zero;
                }
            }
                break;
            case 2:
            {
                // Rank 2 shows both markers. Like rank 0, it leaves objects with other names
                // alone.
                if (transform.name == "1" || transform.name == "2")
                {
                    transform.localScale = Vector3.one;
                }
            }
                break;
        }
    }
}
