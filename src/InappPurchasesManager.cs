/*
 * Connects to the store through UM_InAppPurchaseManager and turns successful purchases into game
 * rewards. Start initialises billing and hides the remove-ads button if either the store or
 * DataScript reports that purchase. Each Buy method subscribes the purchase handler just before
 * starting a purchase, and the handler unsubscribes itself when the flow ends. It then matches the
 * product's AndroidId against idItem to grant ad removal, double coin, unlock-all or a coin pack.
 */
using UnityEngine;

public class InappPurchasesManager : MonoBehaviour {


	/// <summary>
	/// The purchase handler reads these ids by position: 0 is remove ads, 1 double coin, 2 unlock
	/// all, and 3 to 6 the coin packs of 2000, 5000, 10000 and 20000.
	/// </summary>
	public string[] idItem;
    public GameObject removeAdsButton;

	// Use this for initialization
	void Start () {

		// Attaching the handler before Init puts it in place when the connection result arrives.
		UM_InAppPurchaseManager.OnBillingConnectFinishedAction += OnBillingConnectFinishedAction;
		SA_Singleton<UM_InAppPurchaseManager>.instance.Init();

		if (SA_Singleton<UM_InAppPurchaseManager>.instance.IsProductPurchased ("RemoveAds")) {
			DataScript.Instance.RemoveAds ();

            removeAdsButton.SetActive(false);
		}

        // The locally saved flag also hides the button, covering the case where the store check
        // above returns false.
        if (DataScript.Instance.IsBuyRemoveAds()) {
            removeAdsButton.SetActive(false);
        }
		
	}

	private void OnBillingConnectFinishedAction(UM_BillingConnectionResult result) {
		// Removes itself so the connection result is handled only once.
		UM_InAppPurchaseManager.OnBillingConnectFinishedAction -= OnBillingConnectFinishedAction;
		if (result.isSuccess) {
			Debug.Log("Connected");
		} else {
			Debug.Log( "Failed to connect");
		}
	}
		
	public void BuyRemoveAds() {
		SoundManager.Instance.MakeClickSound ();
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
		SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase ("RemoveAds");
	}

	public void Buy2000Coins() {
		SoundManager.Instance.MakeClickSound ();
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
		SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase ("2000Coin");
	}

	public void Buy5000Coins() {
		SoundManager.Instance.MakeClickSound ();
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
		SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase ("5000Coin");
	}

	public void Buy10000Coins() {
		SoundManager.Instance.MakeClickSound ();
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
		SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase ("10000Coin");
	}

	public void Buy20000Coins() {
		SoundManager.Instance.MakeClickSound ();
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
		SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase ("20000Coin");
	}

	public void BuyUnlockAll() {
		SoundManager.Instance.MakeClickSound ();
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
		SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase ("UnlockAll");
	}

	public void BuyDoubleCoin() {
		SoundManager.Instance.MakeClickSound ();
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
		SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase ("DoubleCoin");
	}

	private void OnPurchaseFlowFinishedAction( UM_PurchaseResult result) {
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction -= OnPurchaseFlowFinishedAction;
		if(result.isSuccess) {
			// The chain reads idItem up to index 6, so the array needs seven entries whenever a
			// product matches none of the earlier ids.
			if (result.product.AndroidId == idItem [0]) {
				DataScript.Instance.RemoveAds();
				// Besides saving the flag, this tells the ad manager directly, so the banner goes
				// away during the current session.
				AdmobManager.Instance.isRemoveAds = true;
				AdmobManager.Instance.HideBanner ();

			}
			else if(result.product.AndroidId == idItem [1]) {
				DataScript.Instance.BuyDoubleCoin ();
			}
			else if (result.product.AndroidId == idItem [2]) {
				// Unlock-all also raises character health to maxHealth.
				CharacterSystem.instance.UnlockAll ();
				DataScript.Instance.UpgradeAllHealth ();
			}
            else if(result.product.AndroidId == idItem[3]) {
                DataScript.Instance.AddCoin(2000);

                Debug.Log("Buy  2k coin");

            }
            else if (result.product.AndroidId == idItem[4]) {
                DataScript.Instance.AddCoin(5000);
                Debug.Log("Buy  5k coin");

            }
            else if (result.product.AndroidId == idItem[5]) {
                DataScript.Instance.AddCoin(10000);
                Debug.Log("Buy  10k coin");

            }
            else if (result.product.AndroidId == idItem[6]) {
                Debug.Log("Buy  20k coin");
                DataScript.Instance.AddCoin(20000);
            }
           
		}
		else {
			Debug.Log("Product " + result.product.id + " purchase Failed");
		}
	}


}
