using UnityEngine;
using System.Collections.Generic;

// Carries the character and items chosen in the shop to the scenes that follow.
public class ShoppingManager : MonoBehaviour {
    public static ShoppingManager instance;
    public int PrevSelectedChar;
    public List<int> ShopedIndexs = new List<int>();

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
