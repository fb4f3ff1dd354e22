/*
 * Connects to the store through Unibill and records completed purchases. Start initialises the
 * biller and subscribes the handlers. The ready handler caches the item list and opens buying.
 * Cancelled, deferred and failed purchases each post the same public message. A completed purchase
 * is stored in instance fields, and the next Update hands it to a coroutine that adds it to the
 * static vdamua list after a short delay.
 */
using UnityEngine;
using System.Collections;
using Unibill;
using System.Collections.Generic;

public class WinphoneBilling : MonoBehaviour
{
    public static PurchasableItem[] items;
    bool ispurchased = false;
    string sitempurchased = "";
    /// <summary>
    /// Stays false until onBillerReady has filled items.
    /// </summary>
    public static bool isreadybuy = false;
    /// <summary>
    /// Static and only added to here, so entries from every purchase build up for the whole run.
    /// </summary>
    public static List<string> vdamua = new List<string>();

    // Use this for initialization
    void Start()
    {
        ispurchased = false;
		sitempurchased = string.Empty;
		Unibiller.Initialise();
		Unibiller.onBillerReady += onBillerReady;
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseCancelled += onCancelled;
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseCompleteEvent += onPurchased;
        Unibiller.onPurchaseDeferred += onDeferred;
    }

    void onBillerReady(UnibillState state) {
        items = Unibiller.AllPurchasableItems;
        isreadybuy = true;
        Debug.Log("onBillerReady:" + state);
    }
    private void onTransactionsRestored(bool success) {
        Debug.Log("Transactions restored.");

    }

    private void onPurchased(PurchaseEvent e)
    {
        Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
        ispurchased = true;
        // Stored as "id:transaction", for example item "gold" with transaction "T1" gives
        // "gold:T1".
        sitempurchased = e.PurchasedItem.Id + ":" + e.TransactionId;
    }
    private void onCancelled(PurchasableItem item)
    {
        MessagePublic.tvmessage = "Purchase false.";
        MessagePublic.iscallmessage = true;
        Debug.Log("Purchase cancelled: " + item.Id);
    }
    private void onDeferred(PurchasableItem item)
    {
        MessagePublic.tvmessage = "Purchase false.";
        MessagePublic.iscallmessage = true;
        Debug.Log("Purchase deferred blud: " + item.Id);
    }

    private void onFailed(PurchasableItem item)
    {
        MessagePublic.tvmessage = "Purchase false.";
        MessagePublic.iscallmessage = true;
    }

    IEnumerator CallAddPay(string a)
    {
        // The entry appears in vdamua only 3.5 seconds after the purchase completed.
        yield return new WaitForSeconds(3.5f);
        Debug.Log("add buy item " + a);
        vdamua.Add(a);
    }

    // Update is called once per frame
    void Update()
    {
        if (ispurchased)
        {
            // Clearing the flag before starting the coroutine means each recorded purchase starts
            // only one coroutine.
            ispurchased = false;
            StartCoroutine(CallAddPay(sitempurchased));
        }
    }
}
