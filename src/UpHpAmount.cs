/*
 * Every frame, shows or hides this HP marker by its name ("1", "2" or "3") to match the
 * PlayerHpRank saved in PlayerPrefs.
 */
using UnityEngine;

public class UpHpAmount : MonoBehaviour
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
        // A missing key reads as 0. Rank values outside 0 to 3 change nothing, so the previous
        // scale stays.
        switch (PlayerPrefs.GetInt("PlayerHpRank"))
        {
            case 0:
            {
                // Rank 0 hides all three markers. Objects with other names keep their scale.
                if (transform.name == "1" || transform.name == "2" || transform.name == "3")
                {
                    transform.localScale = Vector3.zero;
                }
            }
                break;
            case 1:
            {
                // Ranks 1 and 2 show markers up to the rank and hide every other object, whatever
                // its name.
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
                if (transform.name == "1" || transform.name == "2")
                {
                    transform.localScale = Vector3.one;
                }
                else
                {
                    transform.localScale = Vector3.zero;
                }
            }
                break;
            case 3:
            {
                // Rank 3 shows all three markers and leaves objects with other names as they are.
                if (transform.name == "1" || transform.name == "2" || transform.name == "3")
                {
                    transform.localScale = Vector3.one;
                }
            }
                break;
        }
    }
}
