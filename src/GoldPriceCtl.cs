/*
 * Once, at Start, shows or hides this price object by its name, based on
 * MiliPay.Instance.isHeiBao.
 */
using UnityEngine;

public class GoldPriceCtl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        var singleton = MiliPay.Instance;
        if (singleton == null)
        {
            // With no MiliPay instance, the scale keeps whatever value the scene gave it.
            return;
        }
        // When isHeiBao is "0", the objects named "6", "10" and "20" are shown and "20hb" is
        // hidden. Any other value does the reverse. Objects with other names are never touched,
        // and later changes to isHeiBao are not picked up.
        if (singleton.isHeiBao == "0")
        {
            if (transform.name.Equals("6"))
            {
                transform.localScale = Vector3.one;
            }
            if (transform.name.Equals("10"))
            {
                transform.localScale = Vector3.one;
            }
            if (transform.name.Equals("20"))
            {
                transform.localScale = Vector3.one;
            }
            if (transform.name.Equals("20hb"))
            {
                transform.localScale = Vector3.zero;
            }
        }
        else
        {
            if (transform.name.Equals("6"))
            {
                transform.localScale = Vector3.zero;
            }
            if (transform.name.Equals("10"))
            {
                transform.localScale = Vector3.zero;
            }
            if (transform.name.Equals("20"))
            {
                transform.localScale = Vector3.zero;
            }
            if (transform.name.Equals("20hb"))
            {
                transform.localScale = Vector3.one;
            }
        }
    }
}
