using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Carries the shop scene's choices, the selected character and the shopped item indexes, to the
/// scenes that follow.
/// </summary>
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
