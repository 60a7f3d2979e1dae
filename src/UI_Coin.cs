/*
 * Copies the static DataScript.coin count into coinTxt at Start and on each UpdateCoin call; Awake
 * publishes instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Coin : MonoBehaviour {

    public static UI_Coin instance;

    public Text coinTxt;

    void Awake() {
        instance = this;
    }

    void Start() {
        UpdateCoin();
    }

    public void UpdateCoin() {
        coinTxt.text = DataScript.coin.ToString();
    }
}
