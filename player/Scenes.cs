// The two scenes, built as the engine would load them (no scene file exists here): the objects that
// the scripts' public fields name, wired as a player of the game expects. Art is a blank
// placeholder: empty materials and sprites, boxes for colliders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
	// The game key of this game in the cross-promotion list.
	public const string GameKey = "loopdrive";

	public static void Register()
	{
		Engine.RegisterScene("Loading", () => new GameObject("Loading").AddComponent<LoadingController>());
		Engine.RegisterScene("LoopDrive", BuildGame);
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, 0, z);
		return go;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component => Make(name, parent).AddComponent<T>();

	static GameObject Button(string name, GameObject parent, UnityAction onClick, bool clickSound = true)
	{
		var go = Make(name, parent);
		go.AddComponent<Image>();
		var button = go.AddComponent<Button>();
		if (onClick != null)
			button.onClick.AddListener(onClick);
		if (clickSound)
			go.AddComponent<ButtonClickAudio>();
		return go;
	}

	static Text Text(string name, GameObject parent, string text = "")
	{
		var t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	static AudioClip Clip(string name, float length = 1) => new AudioClip { name = name, length = length };

	static GameObject Box(GameObject go, float x, float y, float z, bool trigger = false)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return go;
	}

	static GameObject Model(GameObject go)
	{
		go.AddComponent<MeshRenderer>().material = new Material { name = go.name };
		return go;
	}

	// Type, price and tuning: the pedals change the speed within seconds.
	static CarInfo Car(string name, int type, int price, float normal, float max, GameObject parent = null)
	{
		var car = Box(Model(Make(name, parent)), 1, 1, 2).AddComponent<CarInfo>();
		car.Type = type;
		car.UnLockCoin = price;
		car.SpeedNormal = normal;
		car.MinSpeed = normal / 3;
		car.MaxSpeed = max;
		car.Accelerator = car.Brakes = 10;
		Model(Make("BrakeLight", car.gameObject));
		return car;
	}

	static IEnumerable<CarInfo> Cars(GameObject parent = null) => new[]
	{
		Car("Taxi", 0, 0, 15, 40, parent),
		Car("Van", 1, 300, 12, 30, parent),
		Car("Sport", 2, 1000, 20, 60, parent),
	};

	static void Path(string name, bool closed, params (float x, float z)[] points)
	{
		var first = Make(name, null, points[0].x, points[0].z).AddComponent<PathAction>();
		var last = first;
		foreach (var (x, z) in points.Skip(1))
			last = last._nextPathAction = Make(name + " node", first.gameObject, x, z).AddComponent<PathAction>();
		if (closed)
			last._nextPathAction = first;
	}

	static void BuildGame()
	{
		var resources = Add<ResourceManager>("ResourceManager");
		resources.backgroundClip = Clip("background", 30);
		resources.countdownClip = Clip("countdown");
		resources.bigCoinClip = Clip("bigCoin");
		resources.normalCoinClip = Clip("normalCoin");
		resources.btnClickClip = Clip("btnClick", 0.2f);
		resources.goClip = Clip("go");
		resources.acceleratorClip = Clip("accelerator", 3);
		resources.brakesClip = Clip("brakes");
		resources.chooseCarClip = Clip("chooseCar");
		resources.chooseCarErrorClip = Clip("chooseCarError");
		resources.crashClip = Clip("crash", 2);

		var init = Add<BRATALORGamesInit>("CYYGAMES_INIT");
		init._GAMEKEY = GameKey;
		init._PlatformType = PlatformType.Android;
		Add<DontDestory>("EventSystem");

		var camera = Make("Main Camera");
		var cameraController = camera.AddComponent<CameraController>();
		cameraController.Left = Make("CameraLeft", camera);
		cameraController.Right = Make("CameraRight", camera);
		cameraController.Top = Make("CameraTop", camera);
		cameraController.Down = Make("CameraDown", camera);

		// The player's loop, and the crossing road at z = 60 that the other paths share.
		Path("Paths", true, (0, 100), (100, 100), (100, 0), (0, 0));
		Path("AI Paths", true, (-20, 60), (130, 60), (130, 130), (-20, 130));
		Path("AI Paths Reverse", true, (-20, 60), (-20, 130), (130, 130), (130, 60));
		Path("Line Paths", false, (-20, 60), (130, 60));

		var environment = Make("Environment");
		Model(Make("Road", environment)).AddComponent<UVController>();
		var dispatch = Add<DispatchSystem>("DispatchSystem");
		var midpoint = Box(Make("Midpoint", environment, 100, 50), 10, 4, 2, true).AddComponent<MidpointController>();
		midpoint._Light = Make("Light", midpoint.gameObject);
		midpoint._Light.SetActive(false);
		Box(Make("EndPoint", environment, 0, 50), 10, 4, 2, true).AddComponent<EndPointController>()._DispatchSystem = dispatch;

		var menu3D = Make("Menu3D");
		Model(Make("Logo", menu3D)).AddComponent<ShankeController>();

		var pedestrian = Engine.Prefab(Model(Make("Pedestrian")));
		pedestrian.AddComponent<Animator>();
		var board = Engine.Prefab(Box(Model(Make("Board")), 1, 0.5f, 2));
		board.AddComponent<BoardController>().pedestriansObject = new Object[] { pedestrian };
		var countdown = Engine.Prefab(Make("CutDown")).AddComponent<CutDownController>();
		countdown._Text = Text("CountDown", countdown.gameObject);
		var bigCoin = Engine.Prefab(Box(Make("BigCoin"), 2, 2, 2, true));
		bigCoin.AddComponent<CoinController>();
		Model(Make("Coin", bigCoin));
		var normalCoin = Engine.Prefab(Box(Make("NormalCoin"), 2, 2, 2, true));
		normalCoin.AddComponent<NormalCoinController>();
		Model(Make("Coin", normalCoin));

		dispatch.CutDownObj = countdown.gameObject;
		dispatch.Brake = Engine.Prefab(Model(Make("BrakeEffect")));
		dispatch.CoinObject = bigCoin;
		dispatch.NormalCoinObject = normalCoin;
		dispatch.carsObject = Cars().Select(c => Engine.Prefab(c.gameObject).GetComponent<CarInfo>()).ToList();
		dispatch.pedestriansObject = new Object[] { pedestrian };
		dispatch.boardObject = new Object[] { board };
		dispatch.playerPointTransform = Make("PlayerPoint", environment, 0, 10).transform;
		dispatch.aiPointTransform = Make("AIPoint", environment, -30, 60).transform;
		dispatch.coinPointTransform = new[] { 25, 50, 75 }.Select(x => Make("CoinPoint", environment, x, 100).transform).ToArray();

		var game = Make("GameManager");
		var scenes = game.AddComponent<SceneManagerController>();
		var quit = game.AddComponent<QuitMessageController>();
		var rateUs = Add<RateUsController>("RateUs");

		var canvas = Make("Canvas");
		var pages = canvas.AddComponent<MenuPageController>();
		var menu = Make("Menu", canvas);
		var home = pages._HomePage = Make("HomePage", menu);
		Button("Play", home, scenes.GamePlay);
		Button("Cars", home, scenes.ChooseCar);
		Button("Rate", home, scenes.OnRateUs);
		var music = Button("Music", home, null).AddComponent<ToggleButtonController>();
		music._spriteOn = new Sprite { name = "MusicOn" };
		music._spriteOff = new Sprite { name = "MusicOff" };
		music.gameObject.AddComponent<MusicController>();
		Text("BestScore", home).gameObject.AddComponent<BestScoreController>();
		var freeCoin = Add<UnityAdFreeCoinController>("FreeCoin", home);
		freeCoin._Button = Button("FreeCoins", freeCoin.gameObject, freeCoin.OnClick);
		Button("Ad", home, null, false).AddComponent<Ad>()._Type = BRATALORAdType.Banner;

		var over = pages._OverPage = Make("OverPage", menu);
		Button("Restart", over, scenes.GamePlay);
		Button("Home", over, scenes.GameHome);
		Button("Cars", over, scenes.ChooseCar);
		Text("OverScore", over).gameObject.AddComponent<ScoreController>();
		Text("OverBestScore", over).gameObject.AddComponent<BestScoreController>();

		var play = pages._PlayPage = Make("PlayPage", canvas);
		Text("Score", play).gameObject.AddComponent<ScoreController>();
		dispatch._AcceleratorBtton = Button("Accelerator", play, null, false).AddComponent<PressedBtnController>();
		dispatch._BrakesButton = Button("Brakes", play, null, false).AddComponent<PressedBtnController>();

		var coins = Text("Coin", canvas);
		coins.gameObject.AddComponent<Animator>();
		var choose = Add<Choose3DPageController>("Choose3D");
		var choosePage = pages._ChoosePage = Make("ChoosePage", canvas);
		Button("Left", choosePage, choose.OnLeft);
		Button("Right", choosePage, choose.OnRight);
		choose._btn_Buy = Button("Buy", choosePage, choose.OnBuy);
		choose._BuyText = Text("Price", choose._btn_Buy);
		choose._btn_Play = Button("Play", choosePage, choose.OnPlay);
		Button("Close", choosePage, choose.OnClosed);
		choose._material = new Material { name = "Locked" };
		choose._CoinUIController = coins.gameObject.AddComponent<CoinUIController>();
		choose._Camera = camera.AddComponent<Camera>();
		choose.cars = Cars(choose.gameObject).ToList();

		var ratePanel = rateUs.Panel = Make("RatePanel", canvas);
		Button("RateNow", ratePanel, rateUs.OnRate);
		Button("Later", ratePanel, () => ratePanel.SetActive(false));
		ratePanel.SetActive(false);
		var quitPanel = quit.Panel = Make("QuitPanel", canvas);
		Button("Yes", quitPanel, quit.OnQuitApplication);
		Button("No", quitPanel, () => quitPanel.SetActive(false));
		quitPanel.SetActive(false);

		var toast = Add<ToastCanvasController>("Toast");
		toast._Background = Make("ToastBackground", toast.gameObject);
		toast._Text = Text("ToastText", toast._Background);

		scenes._3DMeunPage = menu3D;
		scenes._3DPlay = dispatch;
		scenes._Environment = environment;
		scenes._UnityFreeCoin = freeCoin.gameObject;
		scenes._Choose3DPageController = choose;
		scenes._2DMenuPage = pages;
	}
}
