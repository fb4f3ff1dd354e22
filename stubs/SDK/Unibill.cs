// Stand-in for the Unibill billing SDK (a billing service, not rebuilt): it lists the items
// of the setting UNIBILL_ITEMS (comma separated ids) and answers every purchase unpaid, as a
// failed purchase. Only code among the tests sets Paid to see the credit path. As the real store,
// it answers Initialise later (on the next frame), when the caller has hooked its events.
using System;
using System.Linq;
using UnityEngine;

namespace Unibill { class NamespaceMarker { } }

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public class PurchasableItem
{
	public string Id { get; private set; }
	public PurchasableItem (string id) { Id = id; }
}

public class PurchaseEvent
{
	public PurchasableItem PurchasedItem { get; private set; }
	public string TransactionId { get; private set; }
	public PurchaseEvent (PurchasableItem item, string transactionId) { PurchasedItem = item; TransactionId = transactionId; }
}

public static class Unibiller
{
	internal static bool Paid;
	static int transactions;

	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseDeferred;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;

	public static PurchasableItem[] AllPurchasableItems { get; private set; } = new PurchasableItem[0];

	public static void Initialise ()
	{
		string ids = Environment.GetEnvironmentVariable ("UNIBILL_ITEMS") ?? string.Empty;
		AllPurchasableItems = ids.Split (new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select (s => new PurchasableItem (s.Trim ())).ToArray ();
		Host.RunOnMainThread (() => { if (onBillerReady != null) onBillerReady (UnibillState.SUCCESS); });
	}

	public static void initiatePurchase (PurchasableItem item)
	{
		if (!Paid) { if (onPurchaseFailed != null) onPurchaseFailed (item); return; }
		if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent (new PurchaseEvent (item, "T" + (++transactions)));
	}
}
