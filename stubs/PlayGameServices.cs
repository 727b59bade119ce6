// Stand-in for the Google Play Game Services plug-in (a sign-in service, not rebuilt): sign-in never succeeds by itself; only a test's own call raises it.
using System;
using UnityEngine;

public static class PlayGameServices
{
	public static void init(string appId, bool requestAppState, bool fetchMetadata, bool pauseWhileFullScreen) => Debug.Log("PlayGameServices.init " + appId);

	public static void unlockAchievement(string achievementId, bool showNotification) => Debug.Log("PlayGameServices.unlockAchievement " + achievementId);
}

public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;

	public static void authenticationSucceeded(string param) => authenticationSucceededEvent?.Invoke(param);
}
