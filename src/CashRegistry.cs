/*
 * Runs repeated cashier rounds: it picks 3 to 5 distinct items, spawns a customer, and feeds the
 * items onto a belt. Each item gets a random price, and a hand points at the matching calculator
 * key. Each call to InstatiateItems places at most one item, so it must be called once per item
 * and once more to open the wallet. Update waits until Calculator.ReturnCash reaches zero, then
 * shows a receipt whose tween finishes by calling completeScene. completeScene sends the customer
 * away, and NewScene clears state and starts the next round. GameManager.Instance.CharCash is
 * shared to decide when to spawn a customer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class CashRegistry : MonoBehaviour {
    /// <summary>
    /// These are indexes into ShopItems. NewScene clears them before the next round picks new ones.
    /// </summary>
    public List<int> ShopedIndexs = new List<int>();
    public Sprite[] Charactersss;
    public Sprite[] ShopItems;
    public GameObject Item;
    public GameObject Chrac;
    /// <summary>
    /// A counts the items already placed, and B is the delay in seconds before each placement.
    /// </summary>
    public int A;
    public float B;
    public Text TagText;
    public int Price;
    public GameObject HandIndi;
    public GameObject Wallet;
    int ItemCount;
    public float WalletIntegar;
    public bool FinishOneCustomer;
    public GameObject Reciept;
    public GameObject Beg;
    void Start()
    {
        FinishOneCustomer = true;
        // Setting CharCash to true lets the next WaitinItems run spawn a new customer.
        GameManager.Instance.CharCash = true;
        A = 0;
        B = 2;
        ElneRexAds.Hide_Banner();
        RandomItems();
    }
    void SceneRestart()
    {
        FinishOneCustomer = true;
        GameManager.Instance.CharCash = true;
        A = 0;
        B = 2;
        RandomItems();
    }
    public void RandomItems()
    {
        // The integer Random.Range excludes its upper bound, so this gives 3, 4 or 5.
        ItemCount = Random.Range(3, 6);
        for (int i = 0; i < ItemCount; i++)
        {
            // Indexes run from 0 to 19, so ShopItems needs 20 sprites. The loop rerolls
            // duplicates, and it ends because at most five of the twenty are taken.
            int index = Random.Range(0, 20);
            while (ShopedIndexs.Contains(index))
            {
                index = Random.Range(0, 20);
            }
            ShopedIndexs.Add(index);
        }
        InstatiateItems();
    }

    public void InstatiateItems()
    {
        StartCoroutine(WaitinItems());
    }
    IEnumerator WaitinItems()
    {
        // The flag is cleared right after spawning, so each round gets one customer.
        if(GameManager.Instance.CharCash == true)
        {
            GameObject character = Instantiate(Chrac);
            character.transform.parent = GameObject.Find("ChracObj").transform;
            // Charactersss needs at least three sprites.
            character.GetComponent<SpriteRenderer>().sprite = Charactersss[Random.Range(0, 3)];
            GameManager.Instance.CharCash = false;
        }
       yield return new WaitForSeconds(B);
        if (A < ItemCount)
        {
            GameObject.Find("Belt").GetComponent<Animator>().enabled = true;
            GameObject item = Instantiate(Item);
            item.GetComponent<SpriteRenderer>().sprite =  ShopItems[ShopedIndexs[A]];
            yield return new WaitForSeconds(1f);
            GameObject.Find("Belt").GetComponent<Animator>().enabled = false;
            TagText.enabled = true;
            // Price is 1 to 4 and is also the child index into "cal", so child k must be the key
            // for value k.
            Price = Random.Range(1, 5);
            TagText.text = string.Empty + Price + "$";
            HandIndi.GetComponent<SpriteRenderer>().enabled = true;
            FindObjectOfType<CashRegistry>().HandIndi.GetComponent<SpriteRenderer>().enabled = true;
            FindObjectOfType<CashRegistry>().HandIndi.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
            HandIndi.transform.position = new Vector2 (GameObject.Find("cal").transform.GetChild(Price).position.x, GameObject.Find("cal").transform.GetChild(Price).position.y);
            GameObject.Find("cal").transform.GetChild(Price).gameObject.GetComponent<tk2dButton>().enabled = true;
           
            HandIndi.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
            // A counts items already put on the belt; once it reaches ItemCount the next pass opens
            // the wallet.
            A++;
        }
        else
        {
            Wallet.SetActive(true);
            // For example, a TotalSum of 7 gives 10 and 12 gives 20. At exactly 10 both checks
            // pass and the second sets 20.
            if(FindObjectOfType<Calculator>().TotalSum <= 10)
            {
                WalletIntegar = 10;
                FindObjectOfType<Calculator>().WalletAmount.GetComponent<Text>().text = "余额:" + WalletIntegar;
            }
            if (FindObjectOfType<Calculator>().TotalSum >= 10)
            {
                WalletIntegar = 20;
                FindObjectOfType<Calculator>().WalletAmount.GetComponent<Text>().text = "余额:" + WalletIntegar;
            }
            GameObject.Find("Total").GetComponent<tk2dButton>().enabled = true;
            FindObjectOfType<Calculator>().WalletAmount.GetComponent<Text>().enabled = true;
            HandIndi.GetComponent<SpriteRenderer>().enabled = true;
            HandIndi.transform.position = new Vector2(GameObject.Find("Total").transform.position.x, GameObject.Find("Total").transform.position.y);
            FindObjectOfType<CashRegistry>().HandIndi.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
        }
    }
    void completeScene()
    {
        Wallet.SetActive(false);
        GameObject beg = Instantiate(Beg);
        // The bag makes a single jump of height 1 to the customer's spot in 0.5 seconds.
        beg.transform.DOJump(new Vector2(1.89f, -0.44f), 1, 1, 0.5f).SetEase(Ease.Linear);
        // The bag is parented to the current customer, the first child of ChracObj, so it leaves
        // with them.
        beg.transform.parent = GameObject.Find("ChracObj").transform.GetChild(0);
        // Sounds needs at least six children, since the index is random from 0 to 5.
        GameObject.Find("Sounds").transform.GetChild(Random.Range(0, 6)).gameObject.GetComponent<AudioSource>().Play();
        // The customer moves off to x = 8 after a one-second delay and is destroyed after two
        // seconds.
        GameObject.Find("ChracObj").transform.GetChild(0).DOMoveX(8, 1).SetDelay(1);
        Destroy(GameObject.Find("ChracObj").transform.GetChild(0).gameObject, 2);
        FindObjectOfType<Calculator>().WalletAmount.GetComponent<Text>().enabled = false;
        FindObjectOfType<Calculator>().BillText.text = string.Empty + "金额 : " + 0;
        FindObjectOfType<Calculator>().BillText1.text = string.Empty + "金额 : " + 0;
        StartCoroutine(NewScene());
    }
    IEnumerator NewScene()
    {
        // The lists are cleared before the wait so RandomItems later starts empty. The
        // three-second wait covers the receipt and the customer leaving.
        ShopedIndexs.Clear();
        FindObjectOfType<Calculator>().Valuesss.Clear();
        yield return new WaitForSeconds(3);
        FindObjectOfType<Calculator>().RemainingBalancetext.GetComponent<Text>().enabled = false;
        FindObjectOfType<Calculator>().TotalSum = 0; 
        FindObjectOfType<Calculator>().Clearall();
        // The next round starts without reloading the scene.
        SceneRestart();
    }
    public void Buttons(int Select)
    {
        if (Select == 1)
        {

            // Select 1 reloads this scene, 2 loads the selection scene by name, and 3 opens a
            // store URL built from the app identifier.
            Application.LoadLevel(Application.loadedLevel);
        }
        if (Select == 2)
        {
            Application.LoadLevel("1.Selection");
        }
        if (Select == 3)
        {

            Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        }
    }
	void Update () {
	
        // FinishOneCustomer is set to true at once, so the receipt sequence runs only once per
        // customer even though Update polls Calculator on every frame.
        if (FinishOneCustomer == false && FindObjectOfType<Calculator>().ReturnCash == 0)
        {
            FinishOneCustomer = true;
            GameObject.Find("HandNew1").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("HandNew1").GetComponent<Animator>().enabled = false;
            GameObject receipt =  Instantiate(Reciept);
            receipt.transform.DOScaleY(1, 2).SetEase(Ease.Linear);
            // completeScene runs when the jump ends, after a one-second delay and a one-second
            // jump, which is before the receipt is destroyed at three seconds.
            receipt.transform.DOJump(new Vector2(0.6f, 1.03f), 1, 1, 1, false).SetDelay(1).OnComplete(completeScene);
            receipt.transform.parent = Wallet.transform;
            Destroy(receipt, 3);
            GameObject.Find("Tray").transform.DOMoveY(-6, 1).SetEase(Ease.Linear);
        }
	}
}
