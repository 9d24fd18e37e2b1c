/*
 * Checks the till scene step by step: the customer's items on the belt, the lit key and hand for
 * each price, the wallet chosen from the bill, the change count after Total and the customer
 * leaving. The tests run one at a time, each on a fresh scene, and press buttons by name through
 * Scene.Play. Some call Engine.Run directly to catch states between Play's four-second steps.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TillTests
{
    CashRegistry Registry = Scene.Till();
    Calculator Calculator { get { return GameObject.FindObjectOfType<Calculator>(); } }
    /// <summary>
    /// Keys are named by their number, so Key(3) is the "3" button and Key("Total") is Total.
    /// </summary>
    static tk2dButton Key(object name) { return GameObject.Find("" + name).GetComponent<tk2dButton>(); }
    static Text Label(string name) { return GameObject.Find(name).GetComponent<Text>(); }

    // Presses the lit key for each item, as the hand shows, making the bill come to total.
    void RingUpTo(int total)
    {
        Scene.Play("wait 0");
        // Registry.Price is read again on each pass as the price of the item now on the belt;
        // every item but the last is pressed here.
        foreach (int item in Registry.ShopedIndexs.Skip(1)) Scene.Play("press " + Registry.Price);
        // Setting TotalSum makes the last press land exactly on total: for total 9 and a last
        // price of 2, TotalSum becomes 7 and the press brings it to 9.
        Calculator.TotalSum = total - Registry.Price;
        Scene.Play("press " + Registry.Price);
    }

    [Fact]
    public void CustomerArrivesWithThreeToFiveDistinctItems()
    {
        Scene.Play("wait 0");
        Transform customers = GameObject.Find("ChracObj").transform;
        // Exactly one customer is under ChracObj.
        Assert.Single(GameObject.all, g => g.transform.parent == customers);
        Assert.Contains(customers.GetChild(0).GetComponent<SpriteRenderer>().sprite, Registry.Charactersss);
        Assert.InRange(Registry.ShopedIndexs.Count, 3, 5);
        Assert.Equal(Registry.ShopedIndexs.Count, Registry.ShopedIndexs.Distinct().Count());
    }

    [Fact]
    public void ItemOnTheBeltShowsItsPriceAndLightsOnlyThatKey()
    {
        Scene.Play("wait 0");
        int price = Registry.Price;
        Assert.Equal(Registry.ShopItems[Registry.ShopedIndexs[0]], GameObject.Find("Item(Clone)").GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(price + "$", Registry.TagText.text);
        Assert.Equal(Key(price).transform.position, Registry.HandIndi.transform.position);
        // Only the key for the price, one of 1 to 4, is lit.
        Assert.Equal(new[] { price }, Enumerable.Range(1, 4).Where(i => Key(i).enabled));
    }

    [Fact]
    public void LitKeyAddsThePriceAndBringsTheNextItem()
    {
        Scene.Play("wait 0");
        int price = Registry.Price;
        // price % 4 + 1 is always a different key from 1 to 4 (4 gives 1, 1 gives 2), and pressing
        // an unlit key must leave the bill at 0.
        Scene.Play("press " + (price % 4 + 1));
        Assert.Equal("金额 : 0", Label("BillText").text);
        Scene.Play("press " + price);
        Assert.Equal("金额 : " + price, Label("BillText").text);
        Assert.Equal("金额 : " + price, Label("BillText1").text);
        Assert.Equal(2, Registry.A);
    }

    /// <summary>
    /// A bill of 9 gets a wallet of 10, while 10 and 11 get 20.
    /// </summary>
    [Theory]
    [InlineData(9, 10)]
    [InlineData(10, 20)]
    [InlineData(11, 20)]
    public void WalletHoldsTenUnderTenElseTwenty(int total, int wallet)
    {
        RingUpTo(total);
        Assert.Equal("余额:" + wallet, Label("WalletAmount").text);
        Assert.True(Label("WalletAmount").enabled);
        Assert.True(Key("Total").enabled);
    }

    [Fact]
    public void TotalShowsTheChangeAndKeysCountItDown()
    {
        // With a wallet of 10, the change is 3.
        RingUpTo(7);
        Scene.Play("press Total");
        Assert.Equal("3", Label("RemainingBalance").text);
        Assert.False(Key("Total").enabled);
        // Key 4 is more than the 3 left and is ignored.
        Scene.Play("press 4");
        Assert.Equal(3, Calculator.ReturnCash);
        Scene.Play("press 2");
        Assert.Equal("1", Label("RemainingBalance").text);
        Assert.True(Key(1).enabled);
    }

    [Fact]
    public void CustomerLeavesWithReceiptAndBagAndTheNextStartsAfresh()
    {
        RingUpTo(9);
        Scene.Play("press Total");
        // The change of 1 is counted out directly rather than through Play, so the clock does not
        // move on.
        Key(1).Press();
        // Engine.Run moves the clock without Play's extra four seconds, to catch the receipt, then
        // the bag, then the customer leaving.
        Engine.Run(1.5f);
        Assert.False(Key(1).enabled);
        Assert.NotNull(GameObject.Find("Receipt(Clone)"));
        Engine.Run(1);
        Transform customer = GameObject.Find("ChracObj").transform.GetChild(0);
        Assert.NotNull(GameObject.Find("Bag(Clone)"));
        Assert.Equal("金额 : 0", Label("BillText").text);
        Assert.False(Label("WalletAmount").enabled);
        Engine.Run(2);
        Assert.Equal(8, customer.position.x);
        Scene.Play("wait 3");
        // A different customer is expected to have arrived with a new list of 3 to 5 items.
        Assert.NotSame(customer, GameObject.Find("ChracObj").transform.GetChild(0));
        Assert.InRange(Registry.ShopedIndexs.Count, 3, 5);
        int price = Registry.Price;
        Scene.Play("press " + price);
        Assert.Equal("金额 : " + price, Label("BillText").text);
    }

    [Fact]
    public void ButtonsAskForThisSceneTheSelectionAndTheStorePage()
    {
        // Button 1 asks again for the level now loaded.
        Scene.Play("click Buttons 1");
        Assert.Equal("" + Application.loadedLevel, Engine.scene);
        Scene.Play("click Buttons 2");
        Assert.Equal("1.Selection", Engine.scene);
        // Button 3 is expected to open a store page address ending in Application.identifier.
        Scene.Play("click Buttons 3");
        Assert.Equal("https://play.google.com/store/apps/details?id=" + Application.identifier, Engine.url);
    }
}
