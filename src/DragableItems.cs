/*
 * Lets a UI element be dragged with the mouse across the tagged canvas, then returns it to its
 * starting local position when the drag ends. While it is being dragged, 2D trigger contacts with
 * tagged objects hand the item over to the ATM singleton. A card goes to the bag or the card slot,
 * and cash and receipts go to the bag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragableItems : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerClickHandler {
    private Vector2 pos;
    private Canvas myCanvas;
    public Transform position;
    private Vector3 startPosition;

    // Use this for initialization
    void Start () {
        // The canvas is cached once. OnDrag depends on it, so a "Canvas"-tagged object with a
        // Canvas component must exist when Start runs.
        myCanvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
    }
    public void OnPointerClick(PointerEventData eventData)
    {
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Remembered so OnEndDrag can put the element back wherever it is dropped.
        startPosition = GetComponent<RectTransform>().localPosition;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // The pointer's screen point is converted into the canvas rectangle's local space through
        // the canvas camera. This reads Input.mousePosition rather than the event data.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos);
        // The local point is turned back into world space, so the element sits under the pointer
        // whatever the canvas scale.
        transform.position = myCanvas.transform.TransformPoint(pos);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        GetComponent<RectTransform>().localPosition = startPosition;
    }

    void OnTriggerEnter2D(Collider2D other) {
        // The outer switch picks the item by its own tag and the inner one picks the target by the
        // other tag. Any pairing not listed does nothing.
        switch (gameObject.tag)
        {
            case "Card":
                switch (other.tag)
                {
                    case "Bag":
                        // The item's collider is switched off before the ATM call, so this contact
                        // cannot fire again.
                        gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        ATM.Instance.MoveCardToBag();
                        break;
                    case "Card Slot":
                        // The collider stays enabled here, so every new entry into the slot calls
                        // InsertCard again.
                        ATM.Instance.InsertCard();
                        break;
                }
                break;
            case "Cash":
                switch (other.tag)
                {
                    case "Bag":
                        gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        ATM.Instance.MoveCashToBag();
                        break;
                }
                break;
            case "Receipt":
                switch (other.tag)
                {
                    case "Bag":
                        gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        ATM.Instance.MoveReceiptToBag();
                        break;
                }
                break;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
    }
}
