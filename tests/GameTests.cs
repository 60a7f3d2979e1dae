/*
 * xUnit tests that build the example's scene and call script methods directly, then check prefs,
 * singletons, text fields, panels and the captured console output. The constructor clears prefs,
 * installs an unpaid store and captures Console before building, so each test begins from a first
 * launch. Launch stands for restarting the game: the old scene is destroyed and a new one built
 * while prefs and the store object carry over, which is how tests check what persists between
 * runs. Because all of this is static, the tests run one at a time.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The tests share the engine's static state (PlayerPrefs, singletons, Time.timeScale).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the scene that the example builds, on empty prefs and an unpaid store.
public class GameTests {

    /// <summary>
    /// Debug.Log writes to Console, so ad and level messages land here.
    /// </summary>
    StringWriter log = new StringWriter();

    /// <summary>
    /// DeleteAll leaves an empty dictionary in memory, so the PlayerPrefs.txt on disk is not read
    /// afterwards, and the store and Console are replaced before Launch so the scene's Start calls
    /// see them.
    /// </summary>
    public GameTests() {
        PlayerPrefs.DeleteAll();
        SA_Singleton<UM_InAppPurchaseManager>.instance = new UM_InAppPurchaseManager();
        Console.SetOut(log);
        Launch();
    }

    // A new run of the game: the last scene leaves play, the singletons start anew, the prefs stay.
    static void Launch() {
        // Destroying deactivates the previous scene, which is shared statically across test
        // instances, so Frame skips it and RaycastAll ignores its Enemy box, which stays in
        // BoxCollider2D.all; the null check covers the first launch.
        Program.objects?.ForEach(UnityEngine.Object.Destroy);
        DataScript.Instance = null;
        // Reached by reflection, so renaming that private static field makes GetField return null
        // and this line throw.
        typeof(GameStateManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Program.BuildScene();
    }

    /// <summary>
    /// Finds a script as Click does, by type name; an unadded type throws KeyNotFoundException.
    /// </summary>
    static T Script<T>() where T : Component => (T)Program.scripts[typeof(T).Name];

    /// <summary>
    /// Runs the coroutine to its end without waiting out its WaitForSeconds.
    /// </summary>
    static void GameOver() {
        IEnumerator gameOver = GameController.Instance.GameOver();
        while (gameOver.MoveNext()) {
        }
    }

    /// <summary>
    /// With empty prefs the launch gives 5000 coins and the welcome panel, and a later launch shows
    /// 5000 - 1000 = 4000 coins and no welcome panel.
    /// </summary>
    [Fact]
    public void FirstLaunchGivesCoinsAndWelcomeAndALaterLaunchKeepsThem() {
        Assert.Equal("5000", UI_Coin.instance.coinTxt.text);
        Assert.True(TutorialStateMachine.instance.welcomePanel.activeSelf);
        Assert.All(Enumerable.Range(0, 22), id => Assert.Equal(0, PlayerPrefs.GetInt(id.ToString())));
        Assert.Equal((5, 1, 4), (PlayerPrefs.GetInt("Item"), PlayerPrefs.GetInt("numItemHealth"), PlayerPrefs.GetInt("characterHealth")));

        DataScript.Instance.BuyCharacter(1000);
        Launch();
        Assert.Equal("4000", UI_Coin.instance.coinTxt.text);
        Assert.False(TutorialStateMachine.instance.welcomePanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("0"));

        // Prefs holding only the removeAds key are expected to give character 0 unlocked,
        // character 1 locked and no coins.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("removeAds", 0);
        Launch();
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("0"), PlayerPrefs.GetInt("1")));
        Assert.Equal("0", UI_Coin.instance.coinTxt.text);
    }

    [Fact]
    public void GameOverSavesTheScoreKeepsTheBestAndResets() {
        DataScript.Instance.AddScore();
        DataScript.Instance.AddScore();
        Assert.Equal("2", ScorePanel.instance.scoreTxt.text);
        GameOver();
        // Two AddScore calls then a game over are expected to save score 2 and best 2 and reset
        // the current score; the next run's single point keeps best at 2.
        Assert.Equal((2, 2, 0), (DataScript.Instance.GetScore(), DataScript.Instance.GetHiScore(), DataScript.Instance.currentScore));

        Launch();
        DataScript.Instance.AddScore();
        GameOver();
        Assert.Equal((1, 2), (DataScript.Instance.GetScore(), DataScript.Instance.GetHiScore()));
    }

    [Fact]
    public void PauseShowsItsPanelAndABannerAndStopsTimeUntilResume() {
        GameController game = GameController.Instance;
        game.Pause();
        // One frame runs between Pause and the checks.
        Program.Frame();
        Assert.Equal((true, 0f, true), (game.pausePanel.activeSelf, Time.timeScale, AdmobManager.Instance.isBannerShowing));
        game.Resume();
        Assert.Equal((false, 1f, false), (game.pausePanel.activeSelf, Time.timeScale, AdmobManager.Instance.isBannerShowing));
    }

    [Fact]
    public void GameOverWaitsItsDelayThenShowsItsPanelAndStopsTime() {
        GameController game = GameController.Instance;
        IEnumerator gameOver = game.GameOver();
        // The first step stops at a wait of delayGameOver seconds with the panel still hidden, and
        // the second step finishes the routine.
        Assert.True(gameOver.MoveNext());
        Assert.Equal(game.delayGameOver, ((WaitForSeconds)gameOver.Current).seconds);
        Assert.False(game.gameOverPanel.activeSelf);

        Assert.False(gameOver.MoveNext());
        Assert.Equal((true, false, 0f), (game.gameOverPanel.activeSelf, game.UICoin.activeSelf, Time.timeScale));
        Assert.Contains("Ad: full screen", log.ToString());
    }

    [Fact]
    public void QuitLoadsTheFirstLevel() {
        GameController.Instance.Quit();
        Assert.Contains("Load level 0", log.ToString());
    }

    [Fact]
    public void KillRewardIsDoubledAfterTheDoubleCoinPurchaseAndStaysSo() {
        // 5000 + 10 = 5010, then 10 more doubled gives 5030, and after a relaunch 5050 shows the
        // doubling persists.
        DataScript.Instance.AddCoinWhenKillEnemy(10);
        Assert.Equal("5010", UI_Coin.instance.coinTxt.text);
        SA_Singleton<UM_InAppPurchaseManager>.instance.paid = true;
        Script<InappPurchasesManager>().BuyDoubleCoin();
        DataScript.Instance.AddCoinWhenKillEnemy(10);
        Assert.Equal("5030", UI_Coin.instance.coinTxt.text);

        Launch();
        DataScript.Instance.AddCoinWhenKillEnemy(10);
        Assert.Equal("5050", UI_Coin.instance.coinTxt.text);
    }

    [Fact]
    public void HealthItemsAreBoughtUpToFiveAndItemsAreUsedAndBought() {
        DataScript data = DataScript.Instance;
        // The loop ends only when CanBuyHealth turns false, which is expected at five items.
        while (data.CanBuyHealth()) {
            data.BuyItemHealth();
        }
        Assert.Equal(5, data.GetNumItemHealth());

        // From the first-launch five items, one use and one buy are expected to leave 14.
        data.UseItem();
        data.BuyItem();
        Assert.Equal(14, DataScript.item);
    }

    [Fact]
    public void HealthIsUpgradedUpToItsMaximum() {
        DataScript data = DataScript.Instance;
        data.UpgradeHealth();
        Assert.Equal(5, data.GetCurrentHealth());
        data.UpgradeAllHealth();
        data.UpgradeAllHealth();
        Assert.Equal(data.maxHealth, data.GetCurrentHealth());
    }

    [Fact]
    public void AnUnpaidPurchaseFailsAndGrantsNothing() {
        InappPurchasesManager shop = Script<InappPurchasesManager>();
        shop.BuyRemoveAds();
        shop.BuyUnlockAll();
        shop.Buy2000Coins();
        Assert.Contains("Product RemoveAds purchase Failed", log.ToString());
        // The unpaid store fails each purchase, so remove-ads stays off, character 21 stays 0 and
        // coins stay 5000.
        Assert.Equal((false, 0, 5000), (DataScript.Instance.IsBuyRemoveAds(), PlayerPrefs.GetInt("21"), DataScript.coin));
    }

    [Fact]
    public void PaidPurchasesGrantTheirProductsAndTheStoreRemembersRemoveAds() {
        SA_Singleton<UM_InAppPurchaseManager>.instance.paid = true;
        InappPurchasesManager shop = Script<InappPurchasesManager>();
        AdmobManager ads = AdmobManager.Instance;
        ads.ShowBanner();
        shop.BuyRemoveAds();
        Assert.True(SoundManager.Instance.clickSound.isPlaying);
        Assert.Equal((true, false), (DataScript.Instance.IsBuyRemoveAds(), ads.isBannerShowing));
        ads.ShowBanner();
        Assert.False(ads.isBannerShowing);

        shop.BuyUnlockAll();
        Assert.All(Enumerable.Range(0, 22), id => Assert.Equal(1, PlayerPrefs.GetInt(id.ToString())));
        Assert.Equal(DataScript.Instance.maxHealth, DataScript.Instance.GetCurrentHealth());

        // 5000 first-launch coins plus 5000 make 10000.
        shop.Buy5000Coins();
        Assert.Equal(10000, DataScript.coin);

        // The store keeps its purchased set across the wipe and relaunch, so remove-ads is
        // expected to come back from the store alone.
        PlayerPrefs.DeleteAll();
        Launch();
        Assert.False(Script<InappPurchasesManager>().removeAdsButton.activeSelf);
        Assert.True(DataScript.Instance.IsBuyRemoveAds());
    }

    [Fact]
    public void AFullScreenAdShowsAtMostOncePerIntervalAndNoAdAfterRemoveAds() {
        // The second call falls within fullBannerInterval (30 seconds), so only one full-screen ad
        // is logged.
        AdmobManager.Instance.CheckTimeToShowFullBanner();
        AdmobManager.Instance.CheckTimeToShowFullBanner();
        Assert.Single(Regex.Matches(log.ToString(), "Ad: full screen"));

        // After relaunch the new manager's next time starts at zero, so only removeAds keeps the
        // count at one.
        PlayerPrefs.SetInt("removeAds", 1);
        Launch();
        AdmobManager.Instance.CheckTimeToShowFullBanner();
        AdmobManager.Instance.ShowBanner();
        Assert.Single(Regex.Matches(log.ToString(), "Ad: full screen"));
        Assert.False(AdmobManager.Instance.isBannerShowing);
        Assert.False(Script<InappPurchasesManager>().removeAdsButton.activeSelf);
    }

    [Fact]
    public void CameraFollowsThePlayersXKeepingItsYAndZ() {
        PlayerController.Instance.transform.position = new Vector3(7, 3, 0);
        Program.Frame();
        // The camera should take the player's x of 7 and keep the y 1 and z -10 set in BuildScene.
        Vector3 camera = Script<CameraScript>().transform.position;
        Assert.Equal((7f, 1f, -10f), (camera.x, camera.y, camera.z));
    }

    [Fact]
    public void ARayHitsABoxInItsPathButNotBesideItOrBeyondItsLength() {
        DetectorCollision detector = DetectorCollision.Instance;
        RaycastHit2D hit = Assert.Single(detector.DetectedCollision(new Vector2(0, 0), new Vector2(1, 0), 10));
        Assert.Equal(("Enemy", 4.5f), (hit.collider.name, hit.distance));
        // A ray at y 2 passes above the box, whose half height is 0.5, and a length of 4 ends
        // before the 4.5 entry.
        Assert.Empty(detector.DetectedCollision(new Vector2(0, 2), new Vector2(1, 0), 10));
        Assert.Empty(detector.DetectedCollision(new Vector2(0, 0), new Vector2(1, 0), 4));
    }

    [Fact]
    public void UiHelpersStopTimeHideShowAndHideTheBanner() {
        ControlTimeScale time = Script<ControlTimeScale>();
        time.StopTime();
        Assert.Equal(0, Time.timeScale);
        time.ResumeTime();
        Assert.Equal(1, Time.timeScale);

        HideShowObject panel = Script<HideShowObject>();
        panel.Hide();
        Assert.False(panel.gameObject.activeSelf);
        panel.Show();
        Assert.True(panel.gameObject.activeSelf);

        MissAnimationScript miss = Script<MissAnimationScript>();
        // Disable is expected to hide the object and set its scale back to 1.
        miss.transform.localScale = new Vector3(2, 2, 1);
        miss.Disable();
        Assert.Equal((false, 1f, 1f), (miss.gameObject.activeSelf, miss.transform.localScale.x, miss.transform.localScale.y));

        AdmobManager.Instance.ShowBanner();
        // Start is sent again by hand to rerun the banner hiding after a banner is shown.
        Script<HideBannerOnFirstLoad>().gameObject.SendMessage("Start");
        Assert.False(AdmobManager.Instance.isBannerShowing);
    }
}
