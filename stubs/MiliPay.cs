// Stand-in for MiliPay, the payment bridge to the Android payment service. It logs each request and
// answers unpaid: onPaid is never run, unless a test sets `pays` itself. One instance is kept across
// scene loads.
using System;
using UnityEngine;

public class MiliPay : MonoBehaviour
{
    public static MiliPay Instance;
    /// <summary>"0" selects the plain price list; any other value the other one.</summary>
    public string isHeiBao = "0";
    /// <summary>False: every request answers unpaid. Only a test may set it.</summary>
    public bool pays;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void u3dToJava_msg(string code) => u3dToJava_msg(code, null);

    public void u3dToJava_msg(string code, Action onPaid)
    {
        Debug.Log($"[MiliPay] {code}: {(pays ? "paid" : "unpaid")}");
        if (pays) onPaid?.Invoke();
    }
}
