/*
 * Runs the game's scenes frame by frame against the stubbed engine and prints what they show: the
 * loading screen, the menu icons and buttons, the store, and a chase. Each part loads a level,
 * which destroys every object left by the last part, and then builds its own objects with Scene.
 * Time advances through Host. Each Host frame runs, for every live and active script, Start the
 * first time, then Update, then any Invoke calls that have fallen due, then OnGUI. Clicks,
 * collisions and triggers are injected through Host before the frame that should see them.
 * PlayerPrefs, Time and static flags are never reset, so later parts see what earlier ones left.
 */
using System;
using System.Linq;
using UnityEngine;

// LoadLevel also drops pending Invoke calls, so no timer from a previous part can fire here.
Application.LoadLevel("loading");
loadRotater loader = Scene.Loading();
// Six half-second runs cover 3 s, the span in which the loading test expects the dots to cycle,
// the background alpha to climb from 0 to 1 and the spinner to reach z -144.
for (int i = 0; i < 6; i++)
{
	Scene.Run(0.5f);
	Console.WriteLine($"loading at {Time.time}s: \"{loader.loadingTxt.text}\", spinner z {loader.transform.eulerAngles.z}, background alpha {loader.bg.GetComponent<SpriteRenderer>().color.a:0.##}");
}

Application.LoadLevel("menu");
var (type1, type2, type3, type4) = Scene.Icons();
Scene.Menu();
// Run(0.3f) takes five frames (0, 0.0625 … 0.25 are below 0.3), so successive lines are 0.3125 s
// apart.
for (int i = 0; i < 5; i++)
{
	Scene.Run(0.3f);
	Console.WriteLine($"icons: type1 {type1.GetComponent<SpriteRenderer>().sprite?.name} arrow {type1.arrowImg.transform.position}, type2 scale {type2.transform.localScale}, type3 icon {type3.MGIcon.transform.localScale} sparks {type3.type3Spark1.transform.position} {type3.type3Spark2.transform.position}, type4 {type4.GetComponent<SpriteRenderer>().sprite?.name}");
}
// The level pref is set before checkAchievments is called, the same order the achievements test
// uses; no frame is needed because the call is static.
PlayerPrefs.SetInt("unlockLevels", 2);
GSConfig.checkAchievments();
// The menu-buttons test ties each point to a button: Whatsapp, Twitter and FB Messenger sharing,
// the promo-code prompt, Facebook sharing, and the store. The store button loads the store level
// and ends the menu. A click reaches only the next frame, so every Click needs its own Frame.
foreach (var (x, y) in new[] { (250, 650), (50, 650), (50, 750), (150, 500), (150, 250), (500, 500) })
{
	Host.Click(x, y);
	Host.Frame(0.0625f);
}

// The store level left by the last click is empty, so its objects are built here; the first frame
// runs JStore's Start before any click arrives.
Scene.Store();
Host.Frame(0.0625f);
// (200, 250) lies in buy_btn2's inset, x 100 to 400 and y 200 to 280, which the click test ties to
// 20kcash. The billing stub answers every purchase unpaid, so TotalCoins should print 0.
Host.Click(200, 250);
Host.Frame(0.0625f);
Console.WriteLine("store: TotalCoins " + PlayerPrefs.GetInt("TotalCoins"));

Application.LoadLevel("chase");
var (arrow, fleeing, activator, cams, zone) = Scene.Chase();
GameObject player = arrow.transform.parent.gameObject;
// The arrow sits at the origin and AICar1 at (-20, 0, 40), so its yaw comes to atan2(-20, 40),
// about -26.6°, as the ramming test expects.
Scene.Run(0.5f);
Console.WriteLine($"chase: arrow yaw {arrow.transform.eulerAngles.y:0.#} toward AICar1");
// Per the activator test, AICar2's tag leaves only AiCarSet2 active. The police car takes no part,
// so nothing is destroyed.
Host.Collide(activator.gameObject, fleeing[1]);
Host.Frame(0.0625f);
Console.WriteLine("chase: active AI cars after AICar2 touched the activator: " + string.Join(", ", new[] { activator.AICar1, activator.AICar2, activator.AICar3, activator.AICar4, activator.AICar5, activator.AICar6, activator.AICar7 }.Where(car => car.activeSelf).Select(car => car.name)));
// The ramming test expects the yaw to turn to AICar2 (0°), then to AICar3 (26.6°), and then to
// keep its last value once no car is left.
for (int i = 0; i < 3; i++)
{
	Host.Collide(player, fleeing[i]);
	Host.Frame(0.0625f);
	Console.WriteLine($"chase: AICar{i + 1} rammed, still there: {(bool)fleeing[i]}, arrow yaw {arrow.transform.eulerAngles.y:0.#}");
}
// Trigger also reaches the police car, whose DestroyAiCar has no trigger handler. Inside the zone
// the slow-motion test expects timeScale 0.6, cullingMask 0 and the slow-motion camera on; leaving
// restores 1, -1 and off.
foreach (bool enter in new[] { true, false })
{
	Host.Trigger(zone, player, enter);
	Host.Frame(0.0625f);
	Console.WriteLine($"chase: slow motion {MakingActive.TheCamCanSwitch}: timeScale {Time.timeScale}, main camera cullingMask {cams.MainCam1.cullingMask}, slow-motion camera active {cams.CamForSlowMotion.activeSelf}");
}

public static class Scene
{
	public static void Run(float seconds)
	{
		// 0.0625 is exact in binary, so the count never drifts: ceil(seconds / 0.0625) frames,
		// e.g. 8 for 0.5 s.
		for (float time = 0; time < seconds; time += 0.0625f)
			Host.Frame(0.0625f);
	}

	public static loadRotater Loading()
	{
		// The spinner starts inactive so loadRotater's Awake waits for SetActive(true), after bg
		// and loadingTxt are set; on an active object, Awake would run inside AddComponent.
		GameObject spinner = new GameObject("LoadingSpinner");
		spinner.SetActive(false);
		loadRotater loader = spinner.AddComponent<loadRotater>();
		loader.bg = Sprited("LoadingBackground");
		loader.loadingTxt = new GameObject("LoadingText").AddComponent<TextMesh>();
		spinner.SetActive(true);
		return loader;
	}

	public static (type1Script, type2script, type3Script, type4Script) Icons()
	{
		// These objects are active, so each script's Awake runs inside AddComponent before its
		// fields are filled; only Start, on the first frame, sees the sprite lists and child
		// objects.
		type1Script type1 = Sprited("type1").AddComponent<type1Script>();
		type1.type1SpirteList = Sprites(4);
		type1.arrowImg = new GameObject("type1Arrow");
		// 1.08 is where the type1 test expects arrowInitialPos to put the arrow back.
		type1.arrowImg.transform.position = new Vector3(1.08f, 0, 0);
		type2script type2 = new GameObject("type2").AddComponent<type2script>();
		type3Script type3 = new GameObject("type3").AddComponent<type3Script>();
		type3.type3Spark1 = new GameObject("type3Spark1");
		type3.type3Spark2 = new GameObject("type3Spark2");
		type3.MGIcon = new GameObject("MGIcon");
		type4Script type4 = Sprited("type4").AddComponent<type4Script>();
		type4.type4SpirteList = Sprites(5);
		return (type1, type2, type3, type4);
	}

	public static GSConfig Menu()
	{
		// gameConfigs is added first because its Awake sets gameConfigs.mee the moment it is
		// added, before Menu1 and GSConfig exist.
		new GameObject("gameConfigs").AddComponent<gameConfigs>();
		new GameObject("Menu").AddComponent<Menu1>();
		return new GameObject("GSConfig").AddComponent<GSConfig>();
	}

	public static JStore Store()
	{
		JStore store = new GameObject("Store").AddComponent<JStore>();
		for (int i = 1; i <= 5; i++)
		{
			GUITexture button = new GameObject("buy_btn" + i).AddComponent<GUITexture>();
			button.pixelInset = new Rect(100, 100 * i, 300, 80);
			// GetField with no flags finds only public instance fields; a missing buy_btn field
			// makes it return null, and SetValue then throws.
			typeof(JStore).GetField("buy_btn" + i).SetValue(store, button);
		}
		return store;
	}

	public static (Arrow, GameObject[], ACtivatingAiCars, CamChanger, GameObject) Chase()
	{
		GameObject player = new GameObject("PoliceCar");
		player.AddComponent<DestroyAiCar>();
		GameObject arrowObject = new GameObject("Arrow");
		// Only the parent field is set, so tests reach the police car through
		// arrow.transform.parent.
		arrowObject.transform.parent = player.transform;
		Arrow arrow = arrowObject.AddComponent<Arrow>();
		arrow.Arow = arrowObject.transform;
		// DestroyAiCar compares against exactly these tags. Positions x -20, 0 and 20 at z 40 give
		// arrow yaws of -26.6°, 0° and 26.6°.
		GameObject[] fleeing = Enumerable.Range(1, 3).Select(i => new GameObject("AICar" + i) { tag = "AICAR" + i }).ToArray();
		for (int i = 0; i < 3; i++)
			fleeing[i].transform.position = new Vector3(i * 20 - 20, 0, 40);
		arrow.Enemy = fleeing[0].transform;
		arrow.Enemy1 = fleeing[1].transform;
		arrow.Enemy2 = fleeing[2].transform;
		ACtivatingAiCars activator = new GameObject("AiActivator").AddComponent<ACtivatingAiCars>();
		for (int i = 1; i <= 7; i++)
			typeof(ACtivatingAiCars).GetField("AICar" + i).SetValue(activator, new GameObject("AiCarSet" + i));
		CamChanger cams = new GameObject("CamChanger").AddComponent<CamChanger>();
		cams.MainCam = new GameObject("Main Camera");
		// cullingMask starts at -1, every layer, which the slow-motion test expects back after
		// leaving the zone.
		cams.MainCam1 = cams.MainCam.AddComponent<Camera>();
		cams.CamForSlowMotion = new GameObject("SlowMotionCamera");
		GameObject zone = new GameObject("SlowMotionZone");
		zone.AddComponent<MakingActive>();
		return (arrow, fleeing, activator, cams, zone);
	}

	static GameObject Sprited(string name)
	{
		GameObject sprited = new GameObject(name);
		sprited.AddComponent<SpriteRenderer>();
		return sprited;
	}

	/// <summary>
	/// The tests compare these sprites by reference, so each one is a fresh object.
	/// </summary>
	static Sprite[] Sprites(int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = "sprite" + i }).ToArray();
}
