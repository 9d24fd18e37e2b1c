using UnityEngine;

/// <summary>
/// Added to an item once it is on the bill: the item follows the pointer while dragged, and letting
/// it go opens the search for the next item.
/// </summary>
public class Drag : MonoBehaviour {
    void OnMouseDrag()
    {
        Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(point.x, point.y, transform.position.z);
    }
    void OnMouseUp()
    {
        CashRegM.instance.InputSearch.SetActive(true);
        GameObject.Find("CashRegIndi").GetComponent<SpriteRenderer>().enabled = false;
    }
}
