using UnityEngine;

// On a billed item: it follows the pointer, and letting go opens the next search.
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
