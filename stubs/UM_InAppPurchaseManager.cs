// Stand-in for the in-app billing plugin: there is no store here. It answers unpaid: every purchase
// fails unless a test's own call sets it paid, and only a product bought while paid counts as purchased.
using System;
using System.Collections.Generic;

public class SA_Singleton<T> where T : new() {
    public static T instance = new T();
}

public class UM_BillingConnectionResult {
    public bool isSuccess;
}

public class UM_InAppProduct {
    public string id;
    public string AndroidId;
}

public class UM_PurchaseResult {
    public bool isSuccess;
    public UM_InAppProduct product;
}

public class UM_InAppPurchaseManager {

    public static event Action<UM_BillingConnectionResult> OnBillingConnectFinishedAction;
    public static event Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction;

    public bool paid;
    HashSet<string> purchased = new HashSet<string>();

    public void Init() {
        OnBillingConnectFinishedAction?.Invoke(new UM_BillingConnectionResult { isSuccess = true });
    }

    public void Purchase(string id) {
        if (paid) {
            purchased.Add(id);
        }
        OnPurchaseFlowFinishedAction?.Invoke(new UM_PurchaseResult { isSuccess = paid, product = new UM_InAppProduct { id = id, AndroidId = id } });
    }

    public bool IsProductPurchased(string id) {
        return purchased.Contains(id);
    }
}
