/*
 * Checks the search scene built from a fixed carried list, with each test starting from a fresh
 * scene. The tests drive it with the console host's text commands and read labels, tags, sprites
 * and recorded tween ids. Each Play adds four seconds, so timed steps have settled before every
 * assertion.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Xunit;

public class SearchTests
{
    // Cheese, Apple, Potato and Milk, carried in that order: 5 + 2 + 2 + 2; then the third character.
    static int[] Carried = { 5, 0, 12, 3, 2 };
    /// <summary>
    /// xUnit makes a new instance for each test, so Search, and its Reset, run before every test.
    /// </summary>
    CashRegM Search = Scene.Search(Carried);
    /// <summary>
    /// Find sees only active objects, so this throws unless the label's object is active.
    /// </summary>
    static string Label(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    /// <summary>
    /// Types a name into the open field and confirms it, as the player would.
    /// </summary>
    void Find(string name)
    {
        Scene.Play("type " + name);
        Scene.Play("click SearchOk");
    }

    [Fact]
    public void CarriedItemsAreShownTaggedInCarryOrder()
    {
        Scene.Play("wait 0");
        // Tags follow carry order: Cheese (index 5) is expected as Shop1, Apple (0) as Shop2,
        // Potato (12) as Shop3 and Milk (3) as Shop4.
        Assert.Equal(new[] { "Shop1", "Shop2", "Shop3", "Shop4" }, Carried.Take(4).Select(i => Search.ShoppedThings[i].tag));
        Assert.Equal(4, Search.ShoppedThings.Count(g => g.active));
        // Index 5, Cheese, is the first carried item.
        Assert.Equal(-3.36f, Search.ShoppedThings[5].transform.position.x);
        // The fifth carried value, 2, leaves only the third character, Grandma, active.
        Assert.Equal(new[] { false, false, true }, Search.Charcters.Select(g => g.active));
    }

    [Fact]
    public void IntroEventsPlayTheirTweensAndShowTheScene()
    {
        Scene.Play("click FstMove");
        Scene.Play("click secondmove");
        Scene.Play("click Chaaracmove");
        Assert.Equal(new[] { "1" }, GameObject.Find("Riksha").GetComponent<DOTweenAnimation>().played);
        Assert.Equal(new[] { "1", "2" }, Search.chrac0.GetComponent<DOTweenAnimation>().played);
        Assert.True(Search.chrac0.GetComponent<SpriteRenderer>().enabled);
        Assert.All(Search.ALL.Append(Search.indiii), g => Assert.True(g.active));
    }

    [Fact]
    public void HintNamesTheNextItemInCarryOrder()
    {
        Scene.Play("click inputfieldclicked");
        // Cheese is the first carried item.
        Assert.Equal("Cheese", Label("HintText"));
        Find("Milk");
        Scene.Play("click inputfieldclicked");
        Assert.Equal("Apple", Label("HintText"));
    }

    [Fact]
    public void SearchShowsTickForCarriedNamesCrossForOthersAndNothingWhenEmpty()
    {
        // An empty search is expected to leave the searching indicator off.
        Scene.Play("click SearchOk");
        Assert.False(Search.SearchingIndicator.active);
        // Honey was not carried, so a cross is expected and AddtoBill stays off.
        Find("Honey");
        Assert.Equal("Cross", Search.TickCross.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(Search.AddtoBillBt.GetComponent<tk2dButton>().enabled);
        Find("Potato");
        Assert.Equal("Potato", Label("FoundName"));
        Assert.Equal("Tick", Search.TickCross.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Search.AddtoBillBt.GetComponent<tk2dButton>().enabled);
        // Show reports an object in iTween.running as pulsing.
        Assert.True(iTween.running.ContainsKey(Search.AddtoBillBt));
        Assert.Equal("", Search.ShopItemField.text);
    }

    [Fact]
    public void BillingFillsTheItemsRowAndTheFourthTheTotal()
    {
        // Items are billed in another order, yet the rows are expected in carry order.
        foreach (string name in new[] { "Potato", "Cheese", "Apple", "Milk" })
        {
            Assert.Equal("", Label("TotalBill"));
            Find(name);
            Scene.Play("press AddtoBill");
            // A second press is expected to add no second Drag, as the check on Milk below
            // asserts.
            Scene.Play("press AddtoBill");
            // Screen (400, 300) is the world origin for the camera at the origin.
            Scene.Play("drag " + name + " 400 300");
        }
        Assert.Equal(new[] { "Cheese", "Apple", "Potato", "Milk" }, Enumerable.Range(0, 4).Select(i => Label("Name" + i)));
        Assert.Equal(new[] { "5", "2", "2", "2" }, Enumerable.Range(0, 4).Select(i => Label("Price" + i)));
        Assert.Single(GameObject.Find("Milk").components.OfType<Drag>());
        // 5 + 2 + 2 + 2.
        Assert.Equal("11", Label("TotalBill"));
        Assert.Equal("11", Label("RECIETEBILLTXT"));
        Assert.Equal(11, Search.TotalShoppingBill);
    }

    [Fact]
    public void DraggedItemFollowsThePointerAndLettingGoOpensTheSearch()
    {
        Find("Apple");
        Scene.Play("press AddtoBill");
        Assert.True(GameObject.Find("CashRegIndi").GetComponent<SpriteRenderer>().enabled);
        // After billing the search is expected to be closed, and Play types only into an active
        // field, so the text stays empty.
        Scene.Play("type Cheese");
        Assert.Equal("", Search.ShopItemField.text);
        Search.ShoppedThings[0].transform.position.z = 2;
        Scene.Play("drag Apple 460 420");
        // (460 - 400) / 60 = 1 and (420 - 300) / 60 = 2; z is kept from the item.
        Assert.Equal(new Vector3(1, 2, 2), Search.ShoppedThings[0].transform.position);
        Assert.True(Search.InputSearch.active);
        Assert.False(GameObject.Find("CashRegIndi").GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void NextGoesThroughLoadingSceneToSceneThree()
    {
        Search.NextClick();
        Assert.Equal("LoadingScene", Engine.scene);
        Assert.Equal(3, LoadingScene.SceneNumber);
        // Play replaces everything with LoadingScene, whose Start asks for scene 3.
        Scene.Play("wait 0");
        Assert.Equal("3", Engine.scene);
    }

    [Fact]
    public void EscapeAsksForSceneFourteen()
    {
        // Escape is held for a single frame.
        Scene.Play("key Escape");
        Assert.Equal("14", Engine.scene);
    }
}
