/*
 * Rings items up and counts out change on the keypad, with CashRegistry.FinishOneCustomer deciding
 * what a key does. While the flag is set, a key adds its number to TotalSum and Valuesss, updates
 * both bill labels, turns itself off, hides the hand and has the registry bring the next item.
 * Total then sets the change from the registry's WalletIntegar, lights the keys and the hand, and
 * clears the flag so later keys subtract. Keys are reached by child index, while Total's button is
 * found by name.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The keypad "cal", children 1 to 4 its keys: while CashRegistry rings up, a key adds its price
/// to the bill; after Total the keys count the change out of ReturnCash.
/// </summary>
public class Calculator : MonoBehaviour {
    public List<int> Valuesss = new List<int>();
    public int TotalSum;
    public float ReturnCash;
    public GameObject WalletAmount;
    public Text BillText;
    public Text BillText1;
    public GameObject RemainingBalancetext;

    public void Key1() { Key(1); }
    public void Key2() { Key(2); }
    public void Key3() { Key(3); }
    public void Key4() { Key(4); }

    void Key(int Number)
    {
        CashRegistry Registry = FindObjectOfType<CashRegistry>();
        if (Registry.FinishOneCustomer == true)
        {
            Valuesss.Add(Number);
            TotalSum += Number;
            BillText.text = string.Empty + "金额 : " + TotalSum;
            BillText1.text = BillText.text;
            transform.GetChild(Number).gameObject.GetComponent<tk2dButton>().enabled = false;
            HideHand(Registry);
            Registry.InstatiateItems();
        }
        else if (Number <= ReturnCash)
        {
            // A key worth more than the change left is ignored: with 3 left, key 4 does nothing,
            // and key 2 leaves 1 with the keys still lit. Reaching 0 turns all keys off.
            ReturnCash -= Number;
            RemainingBalancetext.GetComponent<Text>().text = string.Empty + ReturnCash;
            Keys(ReturnCash > 0);
        }
    }
    public void Total()
    {
        CashRegistry Registry = FindObjectOfType<CashRegistry>();
        // For example, a wallet of 10 and a bill of 7 give 3.
        ReturnCash = Registry.WalletIntegar - TotalSum;
        RemainingBalancetext.GetComponent<Text>().text = string.Empty + ReturnCash;
        RemainingBalancetext.GetComponent<Text>().enabled = true;
        GameObject.Find("Total").GetComponent<tk2dButton>().enabled = false;
        HideHand(Registry);
        Keys(ReturnCash > 0);
        GameObject.Find("HandNew1").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.Find("HandNew1").GetComponent<Animator>().enabled = true;
        Registry.FinishOneCustomer = false;
    }
    public void Clearall()
    {
        Keys(false);
        ReturnCash = 0;
    }
    void Keys(bool On)
    {
        for (int i = 1; i <= 4; i++)
        {
            transform.GetChild(i).gameObject.GetComponent<tk2dButton>().enabled = On;
        }
    }
    void HideHand(CashRegistry Registry)
    {
        Registry.HandIndi.GetComponent<SpriteRenderer>().enabled = false;
        Registry.HandIndi.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
    }
}
