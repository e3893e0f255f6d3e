// Stand-in of the in-app store: nothing is ever paid, so every purchase answers unpaid and a
// restore finds nothing. Only a test replaces Instance.
using UnityEngine;

public class StoreManager {
	public static StoreManager Instance = new StoreManager ();

	public virtual void Purchase (string package) {
		EngineHost.Print ("store: " + package + " not paid");
		SingeltonBase<GameManager>.Instance.PurchaseProductResult (package, false);
	}

	public virtual void Restore () {
		EngineHost.Print ("store: nothing to restore");
	}
}
