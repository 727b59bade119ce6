/*
 * Runs an in-game store through the Prime31 Google Play billing plugin. Start initialises billing,
 * subscribes to the manager's events, then hides buttons for purchases already recorded in
 * PlayerPrefs. Update turns a left click inside a button's screen rectangle into a purchase
 * request. The results arrive later through the event handlers, which write the reward into
 * PlayerPrefs. PlayerPrefs is the state shared with the rest of the game: the no-ads flag,
 * TotalCoins, unlockLevels and the PlayerNBuyed keys.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class JStore : MonoBehaviour
{
	public GUITexture buy_btn1;
	public GUITexture buy_btn2;
	public GUITexture buy_btn3;
	public GUITexture buy_btn4;
	public GUITexture buy_btn5;

	/// <summary>
	/// Checked before every purchase and reset to false on init, success and failure.
	/// </summary>
	private bool onTimeclick;
	
	void Start ()
	{
		InitStore();
		CheckLocks();
	}
	/// <summary>
	/// Reads PlayerPrefs only once, from Start. buy_btn5 hides only when all five keys equal
	/// exactly what the unlock purchase writes; unlockLevels of 9, for example, keeps it visible.
	/// Buttons 2 to 4 are never hidden here.
	/// </summary>
	void  CheckLocks ()
	{
		if (PlayerPrefs.GetString(gameConfigs.NoAdsDone)=="true")
		{
			buy_btn1.gameObject.SetActive(false);
		}
		if (PlayerPrefs.GetInt("unlockLevels")==10&&PlayerPrefs.GetInt("Player2Buyed")==1&&PlayerPrefs.GetInt("Player3Buyed")==1&&PlayerPrefs.GetInt("Player4Buyed")==1&&PlayerPrefs.GetInt("Player5Buyed")==1)
		{
			buy_btn5.gameObject.SetActive(false);
		}
	}


	
	// Update is called once per frame
	void Update ()
	{
		
		// Fires only on the frame the button goes down. GetScreenRect and Input.mousePosition are
		// both in screen pixels, so Contains compares like with like. Overlapping rectangles would
		// request more than one product from one click.
		if(Input.GetMouseButtonDown(0) )
		{
			
			if (buy_btn1.GetScreenRect().Contains(Input.mousePosition) && !onTimeclick)
			{
				
				// Only starts the request. Whether it worked is reported later through
				// purchaseSucceededEvent or purchaseFailedEvent.
				GoogleIAB.purchaseProduct("com.daldalor.policepursuit3d.noads", "payload that gets stored and returned");
				Debug.Log("buy_btn1");
			}
			
			if (buy_btn2.GetScreenRect().Contains(Input.mousePosition) && !onTimeclick)
			{
				
				GoogleIAB.purchaseProduct("com.daldalor.policepursuit3d.20kcash", "payload that gets stored and returned");
				Debug.Log("buy_btn2");
			}
			
			if (buy_btn3.GetScreenRect().Contains(Input.mousePosition) && !onTimeclick)
			{
				
				GoogleIAB.purchaseProduct("com.daldalor.policepursuit3d.40kcash", "payload that gets stored and returned");
				Debug.Log("buy_btn3");
			}
			
			if (buy_btn4.GetScreenRect().Contains(Input.mousePosition) && !onTimeclick)
			{
				
				GoogleIAB.purchaseProduct("com.daldalor.policepursuit3d.60kcash", "payload that gets stored and returned");
				Debug.Log("buy_btn4");
			}
			
			if (buy_btn5.GetScreenRect().Contains(Input.mousePosition) && !onTimeclick)
			{
				
				GoogleIAB.purchaseProduct("com.daldalor.policepursuit3d.unlockallcarsandlevels", "payload that gets stored and returned");
				Debug.Log("buy_btn5");
			}
			
		}
		
	}
	void InitStore()
	{
		string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		GoogleIAB.init( key );

		// These subscriptions are how billing results reach this object, so InitStore must run
		// before any purchase is requested.
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		onTimeclick=false;
	}

	/// <summary>
	/// Grants by exact product ID, and an unknown ID grants nothing. Coin packs read TotalCoins and
	/// write back the sum; for example, 5000 plus the 20k pack stores 25000. A missing key reads as
	/// 0.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		onTimeclick=false;
		if (purchase.productId=="com.daldalor.policepursuit3d.noads")
		{
			PlayerPrefs.SetString(gameConfigs.NoAdsDone,"true");
		}
		if (purchase.productId=="com.daldalor.policepursuit3d.20kcash")
		{
			int DeliverCoins=PlayerPrefs.GetInt("TotalCoins");
			PlayerPrefs.SetInt("TotalCoins",DeliverCoins+20000);
		}
		
		if (purchase.productId=="com.daldalor.policepursuit3d.40kcash")
		{
			int DeliverCoins=PlayerPrefs.GetInt("TotalCoins");
			PlayerPrefs.SetInt("TotalCoins",DeliverCoins+40000);
		}
		
		if (purchase.productId=="com.daldalor.policepursuit3d.60kcash")
		{
			int DeliverCoins=PlayerPrefs.GetInt("TotalCoins");
			PlayerPrefs.SetInt("TotalCoins",DeliverCoins+60000);
		}
		if (purchase.productId=="com.daldalor.policepursuit3d.unlockallcarsandlevels")
		{
			PlayerPrefs.SetInt("unlockLevels",10);
			PlayerPrefs.SetInt("Player2Buyed",1);
			PlayerPrefs.SetInt("Player3Buyed",1);
			PlayerPrefs.SetInt("Player4Buyed",1);
			PlayerPrefs.SetInt("Player5Buyed",1);
		}
	}


	/// <summary>
	/// A failed purchase only clears the click guard; PlayerPrefs is left untouched.
	/// </summary>
	void purchaseFailedEvent( string error, int err )
	{
		onTimeclick=false;
	}


	/// <summary>
	/// A failed inventory query is ignored.
	/// </summary>
	void queryInventoryFailedEvent( string error )
	{
	}


	/// <summary>
	/// Logs the counts and contents, then applies the same grants as purchaseSucceededEvent for
	/// each purchase in the list. For example, a listed 40kcash purchase adds 40000 to TotalCoins.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Utils.logObject( purchases );
		Utils.logObject( skus );
		foreach (GooglePurchase IA in purchases)
		{
			if (IA.productId=="com.daldalor.policepursuit3d.noads")
			{
				PlayerPrefs.SetString(gameConfigs.NoAdsDone,"true");
			}
			
			if (IA.productId=="com.daldalor.policepursuit3d.20kcash")
			{
				int DeliverCoins=PlayerPrefs.GetInt("TotalCoins");
				PlayerPrefs.SetInt("TotalCoins",DeliverCoins+20000);
			}
			if (IA.productId=="com.daldalor.policepursuit3d.40kcash")
			{
				int DeliverCoins=PlayerPrefs.GetInt("TotalCoins");
				PlayerPrefs.SetInt("TotalCoins",DeliverCoins+40000);
			}
			
			if (IA.productId=="com.daldalor.policepursuit3d.60kcash")
			{
				
				int DeliverCoins=PlayerPrefs.GetInt("TotalCoins");
				PlayerPrefs.SetInt("TotalCoins",DeliverCoins+60000);
			}
			if (IA.productId=="com.daldalor.policepursuit3d.unlockallcarsandlevels")
			{
				PlayerPrefs.SetInt("unlockLevels",10);
				PlayerPrefs.SetInt("Player2Buyed",1);
				PlayerPrefs.SetInt("Player3Buyed",1);
				PlayerPrefs.SetInt("Player4Buyed",1);
				PlayerPrefs.SetInt("Player5Buyed",1);
			}
		}
	}
	
}
