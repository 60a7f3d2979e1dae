/*
 * Stores the game's progress in PlayerPrefs and exposes it through one instance that survives
 * scene loads. Start fills in any missing keys, choosing a branch by whether the "removeAds" key
 * exists yet. It then loads coin and item into static fields and sets the coin multiplier. Later
 * methods either read PlayerPrefs directly or change a cached field and write it back, most of
 * them calling PlayerPrefs.Save at once. The score stays in memory during play and is written
 * through SaveScore, SetHighScore or SaveHiScore.
 */
using UnityEngine;

public class DataScript : MonoBehaviour {

	public static DataScript Instance;

	public int currentScore;
	public int highScore;

	public static int coin;
	public static int health;
	public static int mana;
	public static int item;
    public int maxHealth = 6;

    private int maxItem = 5;

	public int mulCoin = 1;


	/// <summary>
	/// Keeps the first instance alive across scene loads. Any later copy destroys its own
	/// GameObject, so Instance stays unique.
	/// </summary>
	void Awake(){
		if(Instance == null){
			Instance = this;	
			DontDestroyOnLoad (gameObject);

		} else if(this != Instance){
			Destroy (gameObject);
		}
	}

	void Start(){

		currentScore = 0;

		// The score panel may be absent here; when no ScorePanel has woken yet, the on-screen
		// score is simply not reset.
		if (ScorePanel.instance != null) {
			ScorePanel.instance.SetScore (currentScore);	
		}

		if (!PlayerPrefs.HasKey ("HiScore")) {
			PlayerPrefs.SetInt ("HiScore", 0);
		}
		highScore = PlayerPrefs.GetInt ("HiScore");

        // The "removeAds" key is written further down in this same method, so its absence means
        // this setup has not run before. That first run gets a 5000 coin balance, the welcome
        // panel and InitCharData. Later runs go through InitCharDataOld, whose HasKey checks leave
        // existing values untouched.
        if (!PlayerPrefs.HasKey("removeAds")) {

            PlayerPrefs.SetInt("Coin", 5000);

            TutorialStateMachine.instance.ShowWelcomePanel();
            InitCharData();       
        }
        else {
            InitCharDataOld();        
            PlayerPrefs.SetInt("firstTime", 0);  
        }


		if (!PlayerPrefs.HasKey ("Item")) {
			PlayerPrefs.SetInt ("Item", 5);
		}

		if (!PlayerPrefs.HasKey ("numItemHealth")) {
			PlayerPrefs.SetInt ("numItemHealth", 1);
		}

		if (!PlayerPrefs.HasKey ("numItemMana")) {
			PlayerPrefs.SetInt ("numItemMana", 1);
		}

		if (!PlayerPrefs.HasKey ("DoubleCoin")) {
			PlayerPrefs.SetInt ("DoubleCoin", 0);
		}

        //Init Value

		coin = PlayerPrefs.GetInt ("Coin");
		// Coin and item are read only after their defaults are written above, so a first run reads
		// 5000 coins and 5 items.
		item = PlayerPrefs.GetInt ("Item");

		// The doubled multiplier is restored from the saved flag on each launch; BuyDoubleCoin
		// sets the same value right after a purchase.
		if (HasBuyDoubleCoin ()) {
			mulCoin = 2;
		}


		if (!PlayerPrefs.HasKey("removeAds")) {
			PlayerPrefs.SetInt ("removeAds", 0);
		}

		if(!PlayerPrefs.HasKey("currentId")) {
			PlayerPrefs.SetInt ("currentId", 0);
		}

		if(!PlayerPrefs.HasKey("randomMode")) {
			PlayerPrefs.SetInt ("randomMode", 0);
		}

		if(!PlayerPrefs.HasKey("characterHealth")) {
			PlayerPrefs.SetInt ("characterHealth", 4);
		}

		PlayerPrefs.Save ();

	}


	/// <summary>
	/// Any nonzero stored value counts as enabled; a missing key reads as 0, which means disabled.
	/// </summary>
	public bool IsEnableRandomMode() {
		int isBuy = PlayerPrefs.GetInt ("randomMode");
		if (isBuy == 0) {
			return false;
		}
		return true;
	}

	public void TurnOnRandomMode() {
		PlayerPrefs.SetInt ("randomMode", 1);
		PlayerPrefs.Save ();
	}

	public void TurnOffRandomMode() {
		PlayerPrefs.SetInt ("randomMode", 0);
		PlayerPrefs.Save ();
	}

	public int GetCurrentId() {
		return PlayerPrefs.GetInt ("currentId");
	}

	public void SetCurrentId(int id) {
		PlayerPrefs.SetInt ("currentId", id);
		PlayerPrefs.Save ();
	}

	public void RemoveAds() {
		PlayerPrefs.SetInt ("removeAds", 1);
		PlayerPrefs.Save ();
	}

	public bool IsBuyRemoveAds(){
		int isBuy = PlayerPrefs.GetInt ("removeAds");
		if (isBuy == 0)
			return false;

		return true;

	}

	public int GetCurrentHealth() {
		return PlayerPrefs.GetInt ("characterHealth");
	}

	/// <summary>
	/// Reads, increments and saves characterHealth in one step. It has no upper bound of its own;
	/// UpgradeAllHealth stops at maxHealth.
	/// </summary>
	public void UpgradeHealth() {
		int health = PlayerPrefs.GetInt ("characterHealth");
		health++;
		PlayerPrefs.SetInt ("characterHealth", health);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Raises health one step at a time until it reaches maxHealth, saving on each step. Starting
	/// from 4 with maxHealth 6, it runs twice: 4 to 5, then 5 to 6. A value already at or above
	/// maxHealth is left unchanged.
	/// </summary>
	public void UpgradeAllHealth() {
		while (GetCurrentHealth () < maxHealth) {
			UpgradeHealth ();
		}
	}

	/// <summary>
	/// Changes only the in-memory score and the displayed text; nothing is stored until SaveScore
	/// or SetHighScore.
	/// </summary>
	public void AddScore() {
		currentScore = currentScore + 1;
		ScorePanel.instance.SetScore (currentScore);
	}

	public void ResetScore() {
		currentScore = 0;
	}

	public void SetHighScore() {
		// Keeps the larger of the run score and the stored best, and always writes it back. A run
		// of 12 against a best of 8 saves 12; a run of 5 saves 8 again. It must run before
		// ResetScore, or the run score is lost.
		highScore = (currentScore > highScore) ? currentScore : highScore;
		SaveHiScore (highScore);

	}
	public int GetHiScore() {
		return PlayerPrefs.GetInt ("HiScore");
	}

	public void SaveScore() {
		PlayerPrefs.SetInt ("Score", currentScore);
		PlayerPrefs.Save ();
	}

	public int GetScore() {
		return PlayerPrefs.GetInt ("Score");
	}

	public void SaveHiScore(int hi) {
		PlayerPrefs.SetInt ("HiScore", hi);
		PlayerPrefs.Save ();
	}


	public bool HasBuyDoubleCoin() {
		if (PlayerPrefs.GetInt ("DoubleCoin") == 0) {
			return false;
		}
		return true;
	}

	public void BuyDoubleCoin() {
		PlayerPrefs.SetInt ("DoubleCoin", 1);
		PlayerPrefs.Save ();
		mulCoin = 2;
	}

	/// <summary>
	/// Adds num without the multiplier and stores the new total. AddRewardCoin does the same, while
	/// AddCoinWhenKillEnemy applies mulCoin.
	/// </summary>
	public void AddCoin(int num){
		coin += num;

		PlayerPrefs.SetInt ("Coin", coin);
		PlayerPrefs.Save ();
	}

	public void AddCoinWhenKillEnemy(int num){

		// With double coin bought, mulCoin is 2, so a kill worth 3 adds 6.
		coin += num*mulCoin;

		PlayerPrefs.SetInt ("Coin", coin);
		PlayerPrefs.Save ();
		UI_Coin.instance.UpdateCoin ();
	}

	public void AddRewardCoin(int num) 
	{
		coin += num;
		PlayerPrefs.SetInt ("Coin", coin);
		PlayerPrefs.Save ();
	}

	public void BuyCharacter(int price){
		coin = coin - price;
		PlayerPrefs.SetInt ("Coin", coin);
		PlayerPrefs.Save ();
	}

	public void UseItem() {
		AddItem (-1);
	}

	/// <summary>
	/// A negative num removes items, as UseItem does with -1. The new count goes into PlayerPrefs
	/// with no Save call here.
	/// </summary>
	public void AddItem(int num) {
		item = item + num;
		PlayerPrefs.SetInt ("Item", item);
	}

	/// <summary>
	/// maxItem is 5, so a stored count of 4 still allows a purchase and a count of 5 does not.
	/// </summary>
	public bool CanBuyHealth() {
		if (GetNumItemHealth () < maxItem)
			return true;
		return false;
	}

	public bool CanBuyMana() {
		if (GetNumItemMana () < maxItem)
			return true;
		return false;
	}


	public int GetNumItemHealth() {
		return PlayerPrefs.GetInt ("numItemHealth");
	}

	public void SaveItemHealth(int num){
		PlayerPrefs.SetInt ("numItemHealth", num);
		PlayerPrefs.Save ();
	}

	public int GetNumItemMana() {
		return PlayerPrefs.GetInt ("numItemMana");
	}

	public void SaveItemMana(int num){
		PlayerPrefs.SetInt ("numItemMana", num);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// The maxItem limit is checked in CanBuyHealth and CanBuyMana, not in this method.
	/// </summary>
	public void BuyItemHealth(){
		int num = GetNumItemHealth ();
		num++;
		SaveItemHealth (num);
	}

	public void BuyItemMana(){
		int num = GetNumItemMana ();
		num++;
		SaveItemMana (num);
	}

	public void BuyItem() {
		AddItem (10);
	}

    /// <summary>
    /// Gives each of the twenty-two keys "0" through "21" the value 0, only where that key is
    /// missing, then saves once.
    /// </summary>
    public void InitCharData() {
        if (!PlayerPrefs.HasKey("0")) {
            PlayerPrefs.SetInt("0", 0);
        }
        if (!PlayerPrefs.HasKey("1")) {
            PlayerPrefs.SetInt("1", 0);
        }
        if (!PlayerPrefs.HasKey("2")) {
            PlayerPrefs.SetInt("2", 0);
        }
        if (!PlayerPrefs.HasKey("3")) {
            PlayerPrefs.SetInt("3", 0);
        }
        if (!PlayerPrefs.HasKey("4")) {
            PlayerPrefs.SetInt("4", 0);
        }
        if (!PlayerPrefs.HasKey("5")) {
            PlayerPrefs.SetInt("5", 0);
        }
        if (!PlayerPrefs.HasKey("6")) {
            PlayerPrefs.SetInt("6", 0);
        }
        if (!PlayerPrefs.HasKey("7")) {
            PlayerPrefs.SetInt("7", 0);
        }
        if (!PlayerPrefs.HasKey("8")) {
            PlayerPrefs.SetInt("8", 0);
        }
        if (!PlayerPrefs.HasKey("9")) {
            PlayerPrefs.SetInt("9", 0);
        }
        if (!PlayerPrefs.HasKey("10")) {
            PlayerPrefs.SetInt("10", 0);
        }
        if (!PlayerPrefs.HasKey("11")) {
            PlayerPrefs.SetInt("11", 0);
        }
        if (!PlayerPrefs.HasKey("12")) {
            PlayerPrefs.SetInt("12", 0);
        }
        if (!PlayerPrefs.HasKey("13")) {
            PlayerPrefs.SetInt("13", 0);
        }
        if (!PlayerPrefs.HasKey("14")) {
            PlayerPrefs.SetInt("14", 0);
        }
        if (!PlayerPrefs.HasKey("15")) {
            PlayerPrefs.SetInt("15", 0);
        }
        if (!PlayerPrefs.HasKey("16")) {
            PlayerPrefs.SetInt("16", 0);
        }
        if (!PlayerPrefs.HasKey("17")) {
            PlayerPrefs.SetInt("17", 0);
        }
        if (!PlayerPrefs.HasKey("18")) {
            PlayerPrefs.SetInt("18", 0);
        }
        if (!PlayerPrefs.HasKey("19")) {
            PlayerPrefs.SetInt("19", 0);
        }
        if (!PlayerPrefs.HasKey("20")) {
            PlayerPrefs.SetInt("20", 0);
        }
        if (!PlayerPrefs.HasKey("21")) {
            PlayerPrefs.SetInt("21", 0);
        }

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Works like InitCharData, except that a missing key "0" gets 1 instead of 0; existing keys
    /// are never overwritten.
    /// </summary>
    public void InitCharDataOld() {
        if (!PlayerPrefs.HasKey("0")) {
            PlayerPrefs.SetInt("0", 1);
        }
        if (!PlayerPrefs.HasKey("1")) {
            PlayerPrefs.SetInt("1", 0);
        }
        if (!PlayerPrefs.HasKey("2")) {
            PlayerPrefs.SetInt("2", 0);
        }
        if (!PlayerPrefs.HasKey("3")) {
            PlayerPrefs.SetInt("3", 0);
        }
        if (!PlayerPrefs.HasKey("4")) {
            PlayerPrefs.SetInt("4", 0);
        }
        if (!PlayerPrefs.HasKey("5")) {
            PlayerPrefs.SetInt("5", 0);
        }
        if (!PlayerPrefs.HasKey("6")) {
            PlayerPrefs.SetInt("6", 0);
        }
        if (!PlayerPrefs.HasKey("7")) {
            PlayerPrefs.SetInt("7", 0);
        }
        if (!PlayerPrefs.HasKey("8")) {
            PlayerPrefs.SetInt("8", 0);
        }
        if (!PlayerPrefs.HasKey("9")) {
            PlayerPrefs.SetInt("9", 0);
        }
        if (!PlayerPrefs.HasKey("10")) {
            PlayerPrefs.SetInt("10", 0);
        }
        if (!PlayerPrefs.HasKey("11")) {
            PlayerPrefs.SetInt("11", 0);
        }
        if (!PlayerPrefs.HasKey("12")) {
            PlayerPrefs.SetInt("12", 0);
        }
        if (!PlayerPrefs.HasKey("13")) {
            PlayerPrefs.SetInt("13", 0);
        }
        if (!PlayerPrefs.HasKey("14")) {
            PlayerPrefs.SetInt("14", 0);
        }
        if (!PlayerPrefs.HasKey("15")) {
            PlayerPrefs.SetInt("15", 0);
        }
        if (!PlayerPrefs.HasKey("16")) {
            PlayerPrefs.SetInt("16", 0);
        }
        if (!PlayerPrefs.HasKey("17")) {
            PlayerPrefs.SetInt("17", 0);
        }
        if (!PlayerPrefs.HasKey("18")) {
            PlayerPrefs.SetInt("18", 0);
        }
        if (!PlayerPrefs.HasKey("19")) {
            PlayerPrefs.SetInt("19", 0);
        }
        if (!PlayerPrefs.HasKey("20")) {
            PlayerPrefs.SetInt("20", 0);
        }
        if (!PlayerPrefs.HasKey("21")) {
            PlayerPrefs.SetInt("21", 0);
        }

        PlayerPrefs.Save();
    }
}
