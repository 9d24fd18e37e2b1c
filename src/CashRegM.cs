/*
 * Runs a checkout step in which four items chosen in an earlier step are shown, and the player
 * finds each one by typing its name and then adds it to a bill. Awake copies the four item indexes
 * from ShoppingManager.instance and shows and tags those items. SearchOk waits three seconds and
 * then calls SearchInvoke, which checks the typed text against the four items and shows a tick or
 * a cross. AddTobill writes the found item's name and price into the row for its position, and the
 * fourth item's branch also writes the total. inputfieldclicked shows, as a hint, the name of the
 * item that FoundCounter points to next.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CashRegM : MonoBehaviour {
    /// <summary>
    /// ShoppedThings, SearchItems and prices are parallel lists that share one item index.
    /// GotShoppedIndexes holds four of those indexes, so it must already have at least four
    /// elements, because Awake assigns positions 0–3 rather than adding.
    /// </summary>
    public List <GameObject> ShoppedThings;

    public List<string> SearchItems;
    public List<int> prices;
    public List <int> GotShoppedIndexes;

    public InputField ShopItemField;
    public Text AfterShopText;
    string inputText;
    public GameObject ItemsNametxtP;
    public GameObject ItemsPricetxtP;
    public Text TotalBill;

    public GameObject SearchingIndicator;
    public GameObject TickCross;
    public List<Sprite> FoundIndicators;
    public List<GameObject> Charcters;
    /// <summary>
    /// Copied from ShoppingManager in Awake and used as an index into Charcters.
    /// </summary>
    public int PrevSelectedChar;
    public int TotalShoppingBill;
	public GameObject indiii;
    public GameObject AddtoBillBt;
    /// <summary>
    /// Counts successful searches, and inputfieldclicked uses it to choose the next hint. Only the
    /// values 0 to 3 have a branch, so after the fourth find the hint keeps its last text.
    /// </summary>
    int FoundCounter;

    public Text HintText;

    public GameObject InputSearch;

	public GameObject[] ALL; 
	public GameObject chrac0;
	
	public static CashRegM instance;




	void Start(){
	ElneRexAds.Hide_Banner();
 
	}
	public void FstMove(){
 
        // Looks up the object named "Riksha" on every call and plays its tweens with id "1".
        GameObject.Find("Riksha").GetComponent<DG.Tweening.DOTweenAnimation>().DOPlayAllById("1");
	
	}
	public void secondmove(){
		
		// Shows the renderer before starting tweens "1" and "2" so the character is visible while
		// it moves.
		chrac0.GetComponent<SpriteRenderer>().enabled = true;
				chrac0.GetComponent<DG.Tweening.DOTweenAnimation>().DOPlayById("1");
				chrac0.GetComponent<DG.Tweening.DOTweenAnimation>().DOPlayById("2");
	}
	
	public void Chaaracmove(){
					// ALL must hold at least three objects.
					ALL[0].SetActive(true);
					
						ALL[1].SetActive(true);
				
					ALL[2].SetActive(true);
				
						indiii.SetActive(true);
	
	}
	
	
	
	
	
    void Update()
    {       
          // GetKey is true on every frame while Escape is held, and it then loads the scene at
          // build index 14.
          if (Input.GetKey(KeyCode.Escape))
            Application.LoadLevel(14);
    }
   
    void Awake()
    {
        
        // ShoppingManager.instance must already exist when this Awake runs, or the property access
        // throws.
        PrevSelectedChar = ShoppingManager.instance.PrevSelectedChar;
        Charcters[PrevSelectedChar].SetActive(true);

        instance = this;
        // Each copied value must be a valid index into ShoppedThings, SearchItems and prices.
        GotShoppedIndexes[0] = ShoppingManager.instance.ShopedIndexs[0];
        GotShoppedIndexes[1] = ShoppingManager.instance.ShopedIndexs[1];
        GotShoppedIndexes[2] = ShoppingManager.instance.ShopedIndexs[2];
        GotShoppedIndexes[3] = ShoppingManager.instance.ShopedIndexs[3];
        ShoppedThings[GotShoppedIndexes[0]].SetActive(true);
        ShoppedThings[GotShoppedIndexes[1]].SetActive(true);
        ShoppedThings[GotShoppedIndexes[2]].SetActive(true);
        ShoppedThings[GotShoppedIndexes[3]].SetActive(true);
        // The tags Shop1 to Shop4 record each item's position. Unity throws if a tag is not
        // defined in the project.
        ShoppedThings[GotShoppedIndexes[0]].tag = "Shop1";
        ShoppedThings[GotShoppedIndexes[1]].tag = "Shop2";
        ShoppedThings[GotShoppedIndexes[2]].tag = "Shop3";
        ShoppedThings[GotShoppedIndexes[3]].tag = "Shop4";
        // Only the first item slides, to x = -3.36 over 1.2 seconds.
        iTween.MoveTo(ShoppedThings[GotShoppedIndexes[0]],iTween.Hash("x",-3.36f,"easetype",iTween.EaseType.linear,"time",1.2f));

    }
    public void SearchOk()
    {
        HintText.enabled = false;
        GameObject.Find("HintBox").GetComponent<Image>().enabled = false;

        // With empty input, the only effect is that the hint is hidden.
        if (ShopItemField.text != string.Empty)
        {
            SearchingIndicator.SetActive(true);
            // Invoke calls the method by name, so renaming SearchInvoke without changing this
            // string stops the call.
            Invoke("SearchInvoke", 3f);
        }
    }
    void SearchInvoke()
    {
        indiii.SetActive(false);
        // Tick and enabled button are set first; the final else switches to FoundIndicators[1] and
        // disables the button.
        TickCross.GetComponent<SpriteRenderer>().sprite = FoundIndicators[0];
        AddtoBillBt.GetComponent<tk2dButton>().enabled = true;

        inputText = ShopItemField.text;
        // The match is exact and case-sensitive. IndexOf returns the first occurrence, so a name
        // that appears twice in SearchItems only matches its first index. The four items are
        // accepted in any order. For example, with "Milk" at index 7 and GotShoppedIndexes[2] = 7,
        // the third branch runs.
        if (SearchItems.Contains(inputText) && SearchItems.IndexOf(inputText) == GotShoppedIndexes[0])
        {
            // AfterShopText carries the matched name to AddTobill, which looks up its index again.
            AfterShopText.text = string.Empty + SearchItems[SearchItems.IndexOf(inputText)];
            FoundCounter++;
            InputSearch.SetActive(false);  
        }

        else if (SearchItems.Contains(inputText) && SearchItems.IndexOf(inputText) == GotShoppedIndexes[1])
        {
            AfterShopText.text = string.Empty + SearchItems[SearchItems.IndexOf(inputText)];
            FoundCounter++;
            InputSearch.SetActive(false);
        }


        else if (SearchItems.Contains(inputText) && SearchItems.IndexOf(inputText) == GotShoppedIndexes[2])
        {
            AfterShopText.text = string.Empty + SearchItems[SearchItems.IndexOf(inputText)];
            FoundCounter++;
            InputSearch.SetActive(false);
        }
        else if (SearchItems.Contains(inputText) && SearchItems.IndexOf(inputText) == GotShoppedIndexes[3])
        {
            AfterShopText.text = string.Empty + SearchItems[SearchItems.IndexOf(inputText)];
            FoundCounter++;
            InputSearch.SetActive(false);
        }
        else
        {
            Debug.Log("Not Found");
            TickCross.GetComponent<SpriteRenderer>().sprite = FoundIndicators[1];
            AddtoBillBt.GetComponent<tk2dButton>().enabled = false;
        }
        // The input is cleared whether or not the search matched.
        ShopItemField.text = string.Empty;
        TickCross.SetActive(true);
        // The button's enabled state holds the search result here. A match starts a looping pulse
        // that AddTobill stops.
        if (AddtoBillBt.GetComponent<tk2dButton>().enabled == true)
        {
            iTween.ScaleTo(AddtoBillBt, iTween.Hash("x", 1.2f, "y", 1.2f, "easetype", iTween.EaseType.linear, "time", 0.4f, "looptype", iTween.LoopType.loop));
        }
    }
    public void inputfieldclicked()
    {
        TickCross.SetActive(false);
        GameObject.Find("HintBox").GetComponent<Image>().enabled = true;
        HintText.enabled = true;
        SearchingIndicator.SetActive(false);
        if (FoundCounter == 0)
        {
            // For example, with FoundCounter 1 the hint shows the name of the second shopped item.
            HintText.text = SearchItems[GotShoppedIndexes[0]];
           
        }
        else if (FoundCounter == 1)
        {
            HintText.text = SearchItems[GotShoppedIndexes[1]];
        }
        else if (FoundCounter == 2)
        {
            HintText.text = SearchItems[GotShoppedIndexes[2]];
        }
        else if (FoundCounter == 3)
        {
            HintText.text = SearchItems[GotShoppedIndexes[3]];
        }
    }
    public void AddTobill()
    {
        // Stops the pulse and resets the scale, because the tween may have stopped partway
        // through.
        iTween.Stop(AddtoBillBt);
        AddtoBillBt.transform.localScale = new Vector3(1, 1, 1);
        if (AfterShopText.text != null)
        {
            TickCross.SetActive(false);
            // The row depends on the item's position in GotShoppedIndexes, not on the order the
            // items were found. The item at GotShoppedIndexes[2] always goes into child 2, so both
            // text parents need four children.
            if (SearchItems.IndexOf(AfterShopText.text) == GotShoppedIndexes[0])
            {

                ItemsNametxtP.transform.GetChild(0).GetComponent<Text>().text = AfterShopText.text;
                ItemsPricetxtP.transform.GetChild(0).GetComponent<Text>().text = string.Empty + prices[GotShoppedIndexes[0]];
                // The item becomes draggable only after it has been billed.
                ShoppedThings[GotShoppedIndexes[0]].AddComponent<Drag>();
                GameObject.Find("CashRegIndi").GetComponent<SpriteRenderer>().enabled = true;
            }
            else if (SearchItems.IndexOf(AfterShopText.text) == GotShoppedIndexes[1])
            {
                ItemsNametxtP.transform.GetChild(1).GetComponent<Text>().text = AfterShopText.text;
                ItemsPricetxtP.transform.GetChild(1).GetComponent<Text>().text = string.Empty + prices[GotShoppedIndexes[1]];
                ShoppedThings[GotShoppedIndexes[1]].AddComponent<Drag>();
                GameObject.Find("CashRegIndi").GetComponent<SpriteRenderer>().enabled = true;
            }
            else if (SearchItems.IndexOf(AfterShopText.text) == GotShoppedIndexes[2])
            {

                ItemsNametxtP.transform.GetChild(2).GetComponent<Text>().text = AfterShopText.text;
                ItemsPricetxtP.transform.GetChild(2).GetComponent<Text>().text = string.Empty + prices[GotShoppedIndexes[2]];
                ShoppedThings[GotShoppedIndexes[2]].AddComponent<Drag>();
                GameObject.Find("CashRegIndi").GetComponent<SpriteRenderer>().enabled = true;
            }
            else if (SearchItems.IndexOf(AfterShopText.text) == GotShoppedIndexes[3])
            {

                ItemsNametxtP.transform.GetChild(3).GetComponent<Text>().text = AfterShopText.text;
                ItemsPricetxtP.transform.GetChild(3).GetComponent<Text>().text = string.Empty + prices[GotShoppedIndexes[3]];
                ShoppedThings[GotShoppedIndexes[3]].AddComponent<Drag>();
                // The total is written only in the fourth item's branch, and it sums all four
                // prices whether or not the others were added. For example, prices 3, 5, 2 and 4
                // give "14", which is copied to the receipt text and parsed back into
                // TotalShoppingBill.
                TotalBill.text = string.Empty + (prices[GotShoppedIndexes[0]] + prices[GotShoppedIndexes[1]] + prices[GotShoppedIndexes[2]] + prices[GotShoppedIndexes[3]]);
                GameObject.Find("RECIETEBILLTXT").GetComponent<Text>().text = TotalBill.text;
                TotalShoppingBill = int.Parse(TotalBill.text);
                GameObject.Find("CashRegIndi").GetComponent<SpriteRenderer>().enabled = true;
            }
            // Clearing the text keeps a repeated press from adding the same item again.
            AfterShopText.text = null;
        }
    }

    public void NextClick()
    {
        // Sets the static target 3 before switching to the scene named LoadingScene.
        LoadingScene.SceneNumber = 3;
        SceneManager.LoadScene("LoadingScene");
    }
}
