/*
 * xUnit tests that drive the game's scripts through the stubbed engine, building each level with
 * Scene and stepping it with 0.0625 s frames. The engine, PlayerPrefs, time and the scripts' flags
 * are static, so the constructor, which runs afresh for each test, resets them. The assembly-wide
 * attribute stops tests from running in parallel over that shared state. Console output, where
 * Debug.Log and the plug-in stubs write, is captured into log, and many asserts read what the
 * scripts logged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Listed in buy_btn1 to buy_btn5 order, with the coins each product adds; all five together
	/// come to 120000.
	/// </summary>
	static readonly (string product, int coins)[] Products = { ("noads", 0), ("20kcash", 20000), ("40kcash", 40000), ("60kcash", 60000), ("unlockallcarsandlevels", 0) };
	readonly StringWriter log = new StringWriter();

	public GameTests()
	{
		// Destroying leftovers first keeps earlier tests' scripts out of this test's frames.
		Application.LoadLevel("test");
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Time.time = 0;
		DestroyAiCar.AICar1Destroyed = DestroyAiCar.AICar2Destroyed = DestroyAiCar.AICar3Destroyed = false;
		MakingActive.TheCamCanSwitch = GSConfig.isSignG = false;
		// Field-like events keep their handlers in private static fields of the same name; nulling
		// those fields unhooks handlers that earlier tests' scripts subscribed.
		foreach (Type type in new[] { typeof(GoogleIABManager), typeof(GPGManager) })
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				field.SetValue(null, null);
		// Output is redirected last, so the "LoadLevel test" line stays out of log; the
		// achievements test compares log exactly.
		Console.SetOut(log);
	}

	static void Frame() => Host.Frame(0.0625f);

	static GooglePurchase Purchase(string product) => new GooglePurchase { productId = "com.daldalor.policepursuit3d." + product };

	[Fact]
	public void RammingDestroysTheFleeingCarsAndTheArrowTurnsToTheNext()
	{
		var (arrow, fleeing, _, _, _) = Scene.Chase();
		GameObject player = arrow.transform.parent.gameObject;
		// Raising the arrow to y 2 gives it a pitch to show if it tilted. x must stay 0, while yaw
		// is atan2(-20, 40) = -26.565°.
		arrow.transform.position = new Vector3(0, 2, 0);
		// An untagged wall must leave every car and flag alone.
		Host.Collide(player, new GameObject("Wall"));
		Frame();
		Assert.Equal(0, arrow.transform.eulerAngles.x, 0.001f);
		Assert.Equal(-26.565f, arrow.transform.eulerAngles.y, 0.01f);
		Assert.False(DestroyAiCar.AICar1Destroyed);
		Assert.True(fleeing[0]);
		foreach ((int car, float yaw) in new[] { (0, 0f), (1, 26.565f), (2, 26.565f) })
		{
			Host.Collide(player, fleeing[car]);
			// AICar3 stays at (20, 0, 40) for the first two passes. After it is rammed it moves
			// behind, where yaw would be about 153.4°, so 26.565 shows that the arrow stops
			// following a destroyed car.
			fleeing[2].transform.position = new Vector3(20, 0, car == 2 ? -40 : 40);
			Frame();
			Assert.False(fleeing[car]);
			Assert.Equal(yaw, arrow.transform.eulerAngles.y, 0.01f);
		}
		DestroyAiCar rammer = player.GetComponent<DestroyAiCar>();
		Assert.True(DestroyAiCar.AICar1Destroyed && DestroyAiCar.AICar2Destroyed && DestroyAiCar.AICar3Destroyed);
		Assert.True(rammer.IsAiCar1Destroyed && rammer.IsAiCar2Destroyed && rammer.IsAiCar3Destroyed);
	}

	[Fact]
	public void TouchingATaggedAiCarLeavesOnlyItsMatchActive()
	{
		var (_, _, activator, _, _) = Scene.Chase();
		GameObject[] cars = { activator.AICar1, activator.AICar2, activator.AICar3, activator.AICar4, activator.AICar5, activator.AICar6, activator.AICar7 };
		for (int i = 0; i < 7; i++)
		{
			// Each touch must leave only the matching set active, switching the previous one off.
			Host.Collide(activator.gameObject, new GameObject("AI") { tag = "AICAR" + (i + 1) });
			Frame();
			Assert.Equal(new[] { cars[i] }, cars.Where(car => car.activeSelf));
		}
		// Untagged contact must keep the last choice.
		Host.Collide(activator.gameObject, new GameObject("Wall"));
		Frame();
		Assert.Equal(new[] { cars[6] }, cars.Where(car => car.activeSelf));
	}

	[Fact]
	public void SlowMotionWhileInsideTheTrigger()
	{
		var (arrow, _, _, cams, zone) = Scene.Chase();
		foreach (bool enter in new[] { true, false })
		{
			Host.Trigger(zone, arrow.transform.parent.gameObject, enter);
			Frame();
			// Inside the zone: timeScale 0.6, nothing drawn by the main camera, slow-motion camera
			// on. Outside: 1, every layer, off.
			Assert.Equal((enter ? 0.6f : 1, enter ? 0 : -1, enter), (Time.timeScale, cams.MainCam1.cullingMask, cams.CamForSlowMotion.activeSelf));
		}
	}

	[Fact]
	public void OpeningTheStoreHidesWhatIsBought()
	{
		// Prefs carry over between passes, so by pass 4 Player2Buyed to Player4Buyed are all set.
		// buy_btn1 hides once NoAdsDone is true, and buy_btn2 to buy_btn4 always show. buy_btn5
		// hides only in pass 5, when Player5Buyed is set; unlockLevels 10 alone, as in passes 1 to
		// 4, leaves it shown.
		for (int bought = 0; bought <= 5; bought++)
		{
			PlayerPrefs.SetString(gameConfigs.NoAdsDone, bought > 0 ? "true" : "");
			PlayerPrefs.SetInt("unlockLevels", bought > 0 ? 10 : 8);
			if (bought > 1)
				PlayerPrefs.SetInt("Player" + bought + "Buyed", 1);
			JStore store = Scene.Store();
			Frame();
			GUITexture[] buttons = { store.buy_btn1, store.buy_btn2, store.buy_btn3, store.buy_btn4, store.buy_btn5 };
			Assert.Equal(new[] { bought == 0, true, true, true, bought < 5 }, buttons.Select(button => button.gameObject.activeSelf));
			// Unloading between passes lets the next store run Start on its own buttons.
			Application.LoadLevel("store");
		}
		Assert.Contains("GoogleIAB.init YOUR_GOOGLE_PLAY_PUBLIC_KEY", log.ToString());
	}

	[Fact]
	public void ClickingABuyButtonAsksBillingForItsProductAndDeliversNothingUnpaid()
	{
		Scene.Store();
		Frame();
		// x 50 lies left of every button inset, which starts at x 100.
		Host.Click(50, 150);
		Frame();
		Assert.DoesNotContain("purchaseProduct", log.ToString());
		for (int i = 0; i < 5; i++)
		{
			// y = 100·i + 140 falls inside buy_btn(i + 1), whose inset spans 100·(i + 1) to 100·(i
			// + 1) + 80. The billing stub fails each purchase, after which the button's name is
			// the last line logged.
			Host.Click(200, 100 * i + 140);
			Frame();
			Assert.EndsWith($"GoogleIAB.purchaseProduct com.daldalor.policepursuit3d.{Products[i].product}: unpaid\nbuy_btn{i + 1}\n", log.ToString());
		}
		// An unpaid purchase must deliver nothing.
		Assert.Equal(("", 0, 0), (PlayerPrefs.GetString(gameConfigs.NoAdsDone), PlayerPrefs.GetInt("TotalCoins"), PlayerPrefs.GetInt("unlockLevels")));
	}

	[Fact]
	public void ASucceededPurchaseIsDelivered()
	{
		Scene.Store();
		Frame();
		int coins = 0;
		foreach ((string product, int amount) in Products)
		{
			GoogleIABManager.purchaseSucceeded(Purchase(product));
			// Running totals: 0, 20000, 60000, 120000, 120000.
			Assert.Equal(coins += amount, PlayerPrefs.GetInt("TotalCoins"));
		}
		AssertAllDelivered(coins);
	}

	[Fact]
	public void ARestoredInventoryIsDeliveredAndAFailedQueryChangesNothing()
	{
		Scene.Store();
		Frame();
		// A failed query must leave prefs at their cleared defaults.
		GoogleIABManager.queryInventoryFailed("no connection");
		Assert.Equal(("", 0), (PlayerPrefs.GetString(gameConfigs.NoAdsDone), PlayerPrefs.GetInt("TotalCoins")));
		// A restored inventory holding all five products must deliver what five purchases would.
		GoogleIABManager.queryInventorySucceeded(Products.Select(product => Purchase(product.product)).ToList(), new List<GoogleSkuInfo>());
		AssertAllDelivered(120000);
	}

	static void AssertAllDelivered(int coins)
	{
		// Buying everything must turn ads off, add the coins, set unlockLevels to 10 and mark
		// Player2 to Player5 as bought.
		Assert.Equal(("true", coins, 10), (PlayerPrefs.GetString(gameConfigs.NoAdsDone), PlayerPrefs.GetInt("TotalCoins"), PlayerPrefs.GetInt("unlockLevels")));
		Assert.All(new[] { 2, 3, 4, 5 }, player => Assert.Equal(1, PlayerPrefs.GetInt("Player" + player + "Buyed")));
	}

	[Fact]
	public void OpeningTheMenuRunsTheMenuPageAds()
	{
		Scene.Menu();
		Frame();
		// Prefs were cleared, so NoAdsDone is not "true" and the gameConfigs stub logs the ad.
		Assert.Contains("gameConfigs: ad for " + gameConfigs.MENU_page, log.ToString());
	}

	[Fact]
	public void MenuButtonsShareLoadTheStoreAndAskForAPromoCode()
	{
		Scene.Menu();
		Frame();
		string opened = log.ToString();
		// (700, 100) hits no menu button, so the log must not change.
		Host.Click(700, 100);
		Frame();
		Assert.Equal(opened, log.ToString());
		// Each click's effect must be the last line logged; the final click loads the store level.
		foreach ((float x, float y, string said) in new[] {
			(250f, 650f, "gameConfigs: share on Whatsapp: I am Playing this game "),
			(50f, 650f, "gameConfigs: share on Twitter: I am Playing this game"),
			(50f, 750f, "gameConfigs: share on FB Messenger: I am Playing this game"),
			(150f, 500f, "AndroidJavaClass com.example.passmsg.MainActivity.showPromoCode(Enter Promo code to Unlock All Levels.., 2015)\nRenlatia showPromo clicked."),
			(150f, 250f, "GameConfigs2015: share on Facebook"),
			(500f, 500f, "LoadLevel store") })
		{
			Host.Click(x, y);
			Frame();
			Assert.EndsWith(said + "\n", log.ToString());
		}
		Assert.Equal("store", Application.loadedLevelName);
	}

	[Fact]
	public void PlayGamesSignInReachesGSConfigUntilItIsDisabled()
	{
		GSConfig config = Scene.Menu();
		Frame();
		Assert.Contains("PlayGameServices.init", log.ToString());
		// The event reaches GSConfig's handler at once, with no frame needed.
		GPGManager.authenticationSucceeded("player");
		Assert.True(GSConfig.isSignG);
		GSConfig.isSignG = false;
		// Deactivating sends OnDisable; after that, the same event must no longer set the flag.
		config.gameObject.SetActive(false);
		GPGManager.authenticationSucceeded("player");
		Assert.False(GSConfig.isSignG);
	}

	[Fact]
	public void AchievementsUnlockAtLevelsTwoToTen()
	{
		// Twelve levels, 0 to 11, must log exactly five unlocks, one per achievement in ACH_1 to
		// ACH_5 order, and nothing else.
		for (int level = 0; level <= 11; level++)
		{
			PlayerPrefs.SetInt("unlockLevels", level);
			GSConfig.checkAchievments();
		}
		string[] achievements = { GSConfig.ACH_1, GSConfig.ACH_2, GSConfig.ACH_3, GSConfig.ACH_4, GSConfig.ACH_5 };
		Assert.Equal(string.Concat(achievements.Select(id => "PlayGameServices.unlockAchievement " + id + "\n")), log.ToString());
	}

	[Fact]
	public void LoadingScreenCountsDotsSpinsAndFadesIn()
	{
		loadRotater loader = Scene.Loading();
		SpriteRenderer background = loader.bg.GetComponent<SpriteRenderer>();
		Assert.Equal(("Loading.", 0f), (loader.loadingTxt.text, background.color.a));
		// After 1 s the text gains a dot, then every 0.5 s it cycles through one to three dots.
		// Meanwhile alpha climbs 0.25 per 0.5 s and reaches 1 at 3 s.
		foreach ((float seconds, string text, float alpha) in new[] { (1f, "Loading..", 0f), (0.5f, "Loading...", 0.25f), (0.5f, "Loading.", 0.5f), (0.5f, "Loading..", 0.75f), (0.5f, "Loading...", 1f) })
		{
			Scene.Run(seconds);
			Assert.Equal((text, alpha), (loader.loadingTxt.text, background.color.a));
		}
		// At 3 s the spinner has turned -144°: -48° per second, or -3° per frame.
		Assert.Equal(-3 * 48, loader.transform.eulerAngles.z);
	}

	[Fact]
	public void Type1StepsItsSpritesAndSlidesItsArrow()
	{
		var (type1, _, _, _) = Scene.Icons();
		Frame();
		Transform arrow = type1.arrowImg.transform;
		// One frame from 1.08 gives 1.06125, a slide of 0.01875 per frame (0.3 per second). Rising
		// from 0.9 to 1.06125 in one frame shows the arrow was put back to 1.08 and slid once.
		foreach ((float seconds, float x) in new[] { (0.625f, 0.9f), (0.0625f, 1.06125f), (0.0625f, 1.0425f) })
		{
			Scene.Run(seconds);
			Assert.Equal(x, arrow.position.x, 0.001f);
		}
		type1.arrowInitialPos();
		Assert.Equal(1.08f, arrow.position.x);
		Frame();
		Assert.Equal(1.06125f, arrow.position.x, 0.001f);
		// The sprite must advance every 1.25 s and wrap after the fourth.
		foreach (int sprite in new[] { 1, 2, 3, 0, 1 })
		{
			Scene.Run(1.25f);
			Assert.Equal(type1.type1SpirteList[sprite], type1.GetComponent<SpriteRenderer>().sprite);
		}
	}

	[Fact]
	public void Type2FlipsItsIcon()
	{
		var (_, type2, _, _) = Scene.Icons();
		Frame();
		// localScale.y must be 0 after 0.5 s, 1 after a further 0.625 s and 0 again after another
		// 0.625 s.
		foreach ((float seconds, float y) in new[] { (0.5f, 0f), (0.625f, 1f), (0.625f, 0f) })
		{
			Scene.Run(seconds);
			Assert.Equal(y, type2.transform.localScale.y, 0.001f);
		}
	}

	[Fact]
	public void Type3PulsesItsIconAndSendsTheSparksRound()
	{
		var (_, _, type3, _) = Scene.Icons();
		Frame();
		// Vectors are compared as strings, which round to two decimals and so absorb float error.
		foreach ((float seconds, float scale, float x1, float x2, float y) in new[] { (0.5f, 0.7f, -0.59f, 0.565f, 0f), (0.5f, 1f, -1.18f, 1.13f, 0f), (0.5f, 0.7f, -1.18f, 1.13f, -0.42f), (1f, 0.7f, 1.13f, -1.18f, -0.42f), (0.5f, 1f, 1.13f, -1.18f, 0.35f) })
		{
			Scene.Run(seconds);
			Assert.Equal(new Vector3(scale, scale, 1).ToString(), type3.MGIcon.transform.localScale.ToString());
			Assert.Equal(new Vector3(x1, y, 0).ToString(), type3.type3Spark1.transform.position.ToString());
			Assert.Equal(new Vector3(x2, y, 0).ToString(), type3.type3Spark2.transform.position.ToString());
		}
	}

	[Fact]
	public void Type4StepsItsSprites()
	{
		var (_, _, _, type4) = Scene.Icons();
		Frame();
		// One sprite step per 0.5 s, wrapping from the fifth back to the first.
		foreach (int sprite in new[] { 1, 2, 3, 4, 0, 1 })
		{
			Scene.Run(0.5f);
			Assert.Equal(type4.type4SpirteList[sprite], type4.GetComponent<SpriteRenderer>().sprite);
		}
	}
}
