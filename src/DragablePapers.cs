/*
 * Works like DragableItems for counter paperwork, but the dragged element keeps its own z while
 * following the pointer. Trigger contacts route to the BankCounter singleton instead. Each matched
 * item and target pair first disables the item's box collider, so that action fires only once per
 * item. The pairings are card into the card machine, cash into the safe, receipt or envelope to
 * the customer, and token or cheque onto the keyboard.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragablePapers : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerClickHandler
{
    private Vector2 pos;
    private Canvas myCanvas;
    public Transform position;
    private Vector3 startPosition;
    /// <summary>
    /// Holds the pointer's world position between the conversion and the assignment in OnDrag.
    /// </summary>
    private Vector3 currentPosition;

    // Use this for initialization
    void Start()
    {
        myCanvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
    }
    public void OnPointerClick(PointerEventData eventData)
    {
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        startPosition = GetComponent<RectTransform>().localPosition;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Maps the mouse's screen point into canvas-local coordinates using the canvas camera.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos);
        currentPosition = myCanvas.transform.TransformPoint(pos);
        // Only x and y follow the pointer, and the element's current z is kept as it is.
        transform.position = new Vector3(currentPosition.x, currentPosition.y, transform.position.z);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        GetComponent<RectTransform>().localPosition = startPosition;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // A tag pairing that is not listed below is ignored, and the collider stays active.
        switch (gameObject.tag)
        {
            case "Card":
                switch (other.tag)
                {
                    case "Card Machine":
                        gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        BankCounter.Instance.PlayCardMachineAnimation();
                        break;
                }
                break;
            case "Cash":
                switch (other.tag)
                {
                    case "Safe":
                        gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        BankCounter.Instance.CashInSafe();
                        break;
                }
                break;
            case "Receipt":
                switch (other.tag)
                {
                    case "Customer":
                        gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        BankCounter.Instance.ReceiptToCustomer();
                        break;
                }
                break;
            case "Token":
                switch (other.tag)
                {
                    // Token and Cheque both target the keyboard but start different transactions.
                    case "Keyboard":
                        gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        BankCounter.Instance.TransactionStart();
                        break;
                }
                break;
            case "Cheque":
                switch (other.tag)
                {
                    case "Keyboard":
                        gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        BankCounter.Instance.ChequeTransactionStart();
                        break;
                }
                break;
            // An envelope dropped on the customer calls CardToCustomer rather than an
            // envelope-specific method.
            case "Envelope":
                switch (other.tag)
                {
                    case "Customer":
                        gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        BankCounter.Instance.CardToCustomer();
                        break;
                }
                break;

        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
    }
}
