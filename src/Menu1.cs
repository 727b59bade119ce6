/*
 * Draws the menu buttons on each OnGUI pass and routes each click to a scene load, a share call
 * through gameConfigs.mee, or a native Android call. Start first runs the menu page actions.
 */
using UnityEngine;

public class Menu1 : MonoBehaviour
{

    public GUIStyle username_style;

    void Start()
    {
        gameConfigs.mee.runActions(gameConfigs.MENU_page);

        print("this");
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// GUI.Button returns true only on the pass that handles the click, so each action runs once
    /// per press.
    /// </summary>
    void OnGUI()
    {
        if (GUI.Button(new Rect(400, 470, 200, 100), "Go Store"))
        {
            Application.LoadLevel("store");
        }
     
        if (GUI.Button(new Rect(200, 600, 200, 100), "Whatsapp"))
        {
            gameConfigs.mee.shareWhatsapp("I am Playing this game ");
        }
        if (GUI.Button(new Rect(10, 600, 150, 100), "Twitter"))
        {
            gameConfigs.mee.shareTwitter("I am Playing this game");
        }
        if (GUI.Button(new Rect(10, 700, 150, 100), "FB Messenger"))
        {
            gameConfigs.mee.shareFBMessenger("I am Playing this game");
        }

        if (GUI.Button(new Rect(100, 470, 200, 100), "PromoCode"))
        {
            // Android only: calls the static showPromoCode method on the named Java class with a
            // prompt text and a second string argument.
            AndroidJavaClass jclass = new AndroidJavaClass("com.example.passmsg.MainActivity");

            jclass.CallStatic("showPromoCode", new object[] { "Enter Promo code to Unlock All Levels..", "2015" });
            Debug.Log("Renlatia showPromo clicked.");
        }
        if (GUI.Button(new Rect(100, 200, 200, 100), "FB Share"))
        {
            GameConfigs2015.shareNew();
        }

    }
}
