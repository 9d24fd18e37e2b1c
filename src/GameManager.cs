using UnityEngine;

public class GameManager : MonoBehaviour {
    public static GameManager Instance;
    // True while the next pass of CashRegistry must bring in a customer.
    public bool CharCash;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
