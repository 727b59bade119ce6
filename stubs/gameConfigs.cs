// Stand-in for the studio's ads-and-sharing plug-in (an ad service, not rebuilt): it logs the ad it would show and where it would share.
using UnityEngine;

public class gameConfigs : MonoBehaviour
{
	public static gameConfigs mee;
	public static string MENU_page = "MENU_page";
	public static string NoAdsDone = "NoAdsDone";

	void Awake()
	{
		mee = this;
	}

	public void runActions(string page)
	{
		if (PlayerPrefs.GetString(NoAdsDone) != "true")
			Debug.Log("gameConfigs: ad for " + page);
	}

	public void shareWhatsapp(string text) => Debug.Log("gameConfigs: share on Whatsapp: " + text);
	public void shareTwitter(string text) => Debug.Log("gameConfigs: share on Twitter: " + text);
	public void shareFBMessenger(string text) => Debug.Log("gameConfigs: share on FB Messenger: " + text);
}

public static class GameConfigs2015
{
	public static void shareNew() => Debug.Log("GameConfigs2015: share on Facebook");
}
