/*
 * Gives SceneManager one builder per scene name, and the host then loads scenes by name. Each
 * builder creates its objects through the small helpers below and stores them in the fields of
 * GameManager and FaseManager. Tela is the state the builders share: Carro sets it to the new
 * canvas, the Load builder clears it, and Painel and Ui use it as their default parent, so in
 * "Try" and "Cidade" Carro runs before any panel is made.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The host's part of the scenes: "Load", "Try" and "Cidade" built in code, wired as their inspectors
/// would wire them, with blank placeholders for the art. Each UI object is named after the field that
/// holds it.
/// </summary>
public static class Cenas {
	/// <summary>
	/// The canvas of the loaded scene, which the show command reads.
	/// </summary>
	public static Transform Tela;

	/// <summary>
	/// Must run before the first SceneManager.LoadScene, which looks the builder up by name;
	/// registering a name again replaces its builder.
	/// </summary>
	public static void Registrar () {
		SceneManager.Register("Load", () => {
			// Load has no canvas, so the previous scene's canvas is forgotten and show prints
			// none, though the load has already dropped its objects.
			Tela = null;
			Obj("LoadScene").AddComponent<LoadScene>();
		});
		SceneManager.Register("Try", Garagem);
		SceneManager.Register("Cidade", Cidade);
	}

	/// <summary>
	/// The position is set after parenting, so x, y and z are relative to pai; with no parent the
	/// object is a root.
	/// </summary>
	static GameObject Obj (string nome, Transform pai = null, float x = 0, float y = 0, float z = 0, bool ativo = true) {
		var o = new GameObject(nome);
		o.transform.SetParent(pai);
		o.transform.localPosition = new Vector3(x, y, z);
		o.SetActive(ativo);
		return o;
	}

	/// <summary>
	/// Panels start inactive unless asked otherwise and go under the current canvas, so one made
	/// while Tela is null becomes a root object.
	/// </summary>
	static GameObject Painel (string nome, bool ativo = false, Transform pai = null) {
		return Obj(nome, pai ?? Tela, 0, 0, 0, ativo);
	}

	static T Ui<T> (string nome, Transform pai = null) where T : Component, new() {
		return Painel(nome, true, pai).AddComponent<T>();
	}

	static Transform Caixa (string nome, Transform pai, float x, float y, float z, float largura, float altura, float comprimento, string tag = "Untagged") {
		var o = Obj(nome, pai, x, y, z);
		o.tag = tag;
		o.AddComponent<BoxCollider>().size = new Vector3(largura, altura, comprimento);
		return o.transform;
	}

	/// <summary>
	/// Two colour keys, at times 0 and 1, with full alpha at both ends; in this host Evaluate(0.5)
	/// of red to blue gives (0.5, 0, 0.5, 1).
	/// </summary>
	static Gradient Gradiente (Color de, Color ate) {
		var g = new Gradient();
		g.SetKeys(new[] { new GradientColorKey(de, 0), new GradientColorKey(ate, 1) }, new[] { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) });
		return g;
	}

	static GameObject Rodas (string nome, Transform pai, string roda) {
		var grupo = Obj(nome, pai);
		for (int n = 0; n < 3; n++) {
			Obj(roda + n, grupo.transform);
		}
		return grupo;
	}

	/// <summary>
	/// The canvas, the GameManager, the car rig and the game data, alike in both scenes.
	/// </summary>
	static GameManager Carro (bool garagem) {
		// Set first, so that every Painel and Ui call below, and those made by the caller, hangs
		// under this canvas.
		Tela = Obj("Canvas").transform;
		var gm = Obj("GameManager").AddComponent<GameManager>();
		var raiz = Obj("Carro", null, 0, 0.5f, 0).transform;
		gm.RccAcess = raiz.gameObject.AddComponent<RCCCarControllerV2>();
		gm.Car = new List<CarClass>();
		gm.Chassis = new Transform[3];
		gm.ComPosition = new Transform[3];
		gm.Locais_Frente_R = new List<GameObject>();
		gm.Locais_Frente_L = new List<GameObject>();
		gm.Locais_Atras_R = new List<GameObject>();
		gm.Locais_Atras_L = new List<GameObject>();
		// Each pass builds chassis i inactive, with its paint, centre-of-mass point, four wheel
		// spots and car data. For i = 2 the car costs 15000, with speed 160, acceleration 1400 and
		// brake 1700; cars 0 and 1 are free.
		for (int i = 0; i < 3; i++) {
			var chassi = Obj("Chassi " + i, raiz, 0, 0, 0, false).transform;
			Obj("localColor", chassi).AddComponent<Renderer>().material = new Material { name = "Pintura " + i };
			gm.ComPosition[i] = Obj("ComPosition", chassi, 0, 0.1f * i, 0).transform;
			// Wheel spots spread out a little with each chassis: for i = 1, lado is 0.85 and eixo
			// 1.3, so the front right spot is at (0.85, 0, 1.3) from the chassis.
			float lado = 0.8f + 0.05f * i, eixo = 1.2f + 0.1f * i;
			gm.Locais_Frente_R.Add(Obj("Locais_Frente_R", chassi, lado, 0, eixo));
			gm.Locais_Frente_L.Add(Obj("Locais_Frente_L", chassi, -lado, 0, eixo));
			gm.Locais_Atras_R.Add(Obj("Locais_Atras_R", chassi, lado, 0, -eixo));
			gm.Locais_Atras_L.Add(Obj("Locais_Atras_L", chassi, -lado, 0, -eixo));
			gm.Chassis[i] = chassi;
			gm.Car.Add(new CarClass { preco = i < 2 ? 0 : 15000, _velocidade = 120 + 20 * i, _aceleracao = 1000 + 200 * i, _freio = 1500 + 100 * i });
			// Two digits, "00" to "02". id is declared inside the loop, so each pair of listeners
			// keeps its own value, and wheel 2's buttons call BuyItem("02+") and BuyItem("02-").
			var id = i.ToString("00");
			var roda = new itemClass { _sprite = new Sprite { name = "Roda " + id }, Cost = i < 2 ? 0 : 3000, _event = new Button.ButtonClickedEvent(), _event2 = new Button.ButtonClickedEvent() };
			roda._event.AddListener(() => gm.BuyItem(id + "+"));
			roda._event2.AddListener(() => gm.BuyItem(id + "-"));
			gm.Wheels.Add(roda);
		}
		gm._collider_Frente_R = Obj("_collider_Frente_R", raiz).AddComponent<WheelCollider>().transform;
		gm._collider_Frente_L = Obj("_collider_Frente_L", raiz).AddComponent<WheelCollider>().transform;
		gm._collider_Atras_R = Obj("_collider_Atras_R", raiz).AddComponent<WheelCollider>().transform;
		gm._collider_Atras_L = Obj("_collider_Atras_L", raiz).AddComponent<WheelCollider>().transform;
		gm.RodasFrente_R = Rodas("RodasFrente_R", raiz, "Roda R ");
		gm.RodasFrente_L = Rodas("RodasFrente_L", raiz, "Roda _ L ");
		gm.RodasAtras_R = Rodas("RodasAtras_R", raiz, "Roda R ");
		gm.RodasAtras_L = Rodas("RodasAtras_L", raiz, "Roda _ L ");
		gm.RodasCompradas = new int[3];
		gm.CarrosComprados = new int[3];
		gm.UpgradeMax = 5;
		gm.UpgradeCost = 500;
		gm.PrimaryColor = Gradiente(new Color(1, 0, 0), new Color(0, 0, 1));
		gm.SecondaryColor = Gradiente(new Color(1, 1, 1), new Color(0.2f, 0.2f, 0.2f));
		gm.FoscoLevel = Gradiente(Color.black, new Color(1, 1, 1));
		gm.Dinheiro = Ui<Text>("Dinheiro");
		// The paint controls are on screen only in the garage.
		var pintura = garagem ? Tela : Painel("Pintura").transform;
		// In the city these sit under the inactive "Pintura" panel, so the scripts can still use
		// them, but show skips them.
		gm.Try = Ui<Scrollbar>("Try", pintura);
		gm.Fosco = Ui<Slider>("Fosco", pintura);
		gm.ScrollSuspensao = Ui<Slider>("ScrollSuspensao", pintura);
		return gm;
	}

	static void Garagem () {
		var gm = Carro(true);
		gm._Velocidade = Ui<Slider>("_Velocidade");
		gm._Aceleracao = Ui<Slider>("_Aceleracao");
		gm._Freio = Ui<Slider>("_Freio");
		// These panels start inactive, and show skips an inactive object together with everything
		// under it, so the texts made under them appear only once a script turns the panel on.
		gm.ConfirmaText = Painel("ConfirmaText");
		gm.money_Upgrade = Ui<Text>("money_Upgrade", gm.ConfirmaText.transform);
		gm.TerminouText = Painel("TerminouText");
		gm.SemDinheiroText = Painel("SemDinheiroText");
		gm.MoneyBG = Painel("MoneyBG");
		gm.MoneyText = Ui<Text>("MoneyText", gm.MoneyBG.transform);
		gm.BuyButton = Painel("BuyButton");
		gm.ConfirmaText_Item = Ui<Text>("ConfirmaText_Item", gm.BuyButton.transform);
		gm.EndLoad = Painel("EndLoad");
		gm.HideObject = new[] { Painel("HideObject 0", true) };
		gm.ShowObject = new[] { Painel("ShowObject 0") };
		gm.PriceCar = Ui<Text>("PriceCar", gm.ShowObject[0].transform);
		gm.OnlyHide = new[] { Painel("OnlyHide 0") };
		gm.PriceCarConfirmation = Ui<Text>("PriceCarConfirmation", gm.OnlyHide[0].transform);
		gm.actives = new[] { Painel("actives 0") };
		gm.Arrays = new[] { Painel("Arrays 0"), Painel("Arrays 1", true) };
		gm.Parentes = new[] { Painel("Parentes 0", true).transform };
		// The store-button prefab is kept out of the scene's view, under an inactive holder.
		gm._Button = Obj("_Button", Obj("Prefabs", null, 0, 0, 0, false).transform);
		Obj("Cadeado", gm._Button.transform);
		var bs = gm._Button.AddComponent<BotaoScript>();
		bs._Sprite = gm._Button.AddComponent<Image>();
		bs._Button = Obj("_Button", gm._Button.transform).AddComponent<Button>();
		bs._Button2 = Obj("_Button2", gm._Button.transform).AddComponent<Button>();
		// Tagged MainCamera so Camera.main finds it. With identity rotation and the mouse at (0,
		// 0), the host's ray starts at (0, 1.5, -8) and runs along +z, so it meets MoveArea's near
		// face at z = 4.5.
		var camera = Obj("_camera", null, 0, 1.5f, -8);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		gm._camera = camera.transform;
		gm._audioSource = camera.AddComponent<AudioSource>();
		gm.Sounds = new[] { new AudioClip { name = "Clique" } };
		gm.posX1 = new Vector3(0, 1, 0);
		gm.posX2 = new Vector3(3, 1, 0);
		gm.lookTo = new[] { Obj("lookTo 0", null, 0, 1, 0).transform };
		gm.Pitstop = Obj("Pitstop").transform;
		// MoveArea spans x -3 to 3, y -1 to 3 and z 4.5 to 5.5; the ground's top lies at y = 0.
		Caixa("MoveArea", null, 0, 1, 5, 6, 4, 1);
		Caixa("Chao", null, 0, -0.5f, 0, 40, 1, 40);
	}

	static void Cidade () {
		var gm = Carro(false);
		var fm = Obj("FaseManager").AddComponent<FaseManager>();
		fm._cameraConfig = Obj("_cameraConfig", gm.RccAcess.transform, 0, 7, -10).AddComponent<RCCCarCamera>();
		fm._cameraConfig.height = 7;
		fm.wheel_FR = gm._collider_Frente_R.GetComponent<WheelCollider>();
		fm.wheel_FL = gm._collider_Frente_L.GetComponent<WheelCollider>();
		fm.wheel_RR = gm._collider_Atras_R.GetComponent<WheelCollider>();
		fm.wheel_RL = gm._collider_Atras_L.GetComponent<WheelCollider>();
		fm.Dist = 2;
		fm.vidas = 3;
		Caixa("Chao", null, 0, -0.5f, 0, 1000, 1, 1000);
		fm.Coins = new GameObject[3];
		// Three inactive targets stand at x -30, 0 and 30, z 30. Each has a 4 by 0.2 by 6 box
		// tagged "Ponto" and a Seta 3 above it. Coin i sits at (5i, 0.5, 10), and the coin command
		// takes the same index.
		for (int i = 0; i < 3; i++) {
			var alvo = Obj("Alvo " + i, null, 30 * (i - 1), 0, 30, false).transform;
			Caixa("Ponto", alvo, 0, 0, 0, 4, 0.2f, 6, "Ponto");
			Obj("Seta", alvo, 0, 3, 0);
			fm.Alvo.Add(alvo);
			fm.Coins[i] = Obj("Coins " + i, null, 5 * i, 0.5f, 10);
		}
		fm.Missao.Add(Caixa("Missao 0", null, 0, 0, -12, 4, 0.2f, 6, "Missao"));
		fm.Seta = Obj("Seta", gm.RccAcess.transform, 0, 2, 0, false).transform;
		fm.TimerForCoins = 10;
		fm.MoneyWin = 50;
		fm.MissaoIcon = Painel("MissaoIcon");
		fm.Objetivo_Missao = Ui<Text>("Objetivo_Missao", fm.MissaoIcon.transform);
		fm.Objetivo_Estacionar = Ui<Text>("Objetivo_Estacionar", fm.MissaoIcon.transform);
		fm.Objetivo_Recompensa = Ui<Text>("Objetivo_Recompensa", fm.MissaoIcon.transform);
		fm.ObjetivoScreen = Painel("ObjetivoScreen");
		fm.ConclusaoScreen = Painel("ConclusaoScreen");
		fm.PerdeuScreen = Painel("PerdeuScreen");
		fm.Timer = Painel("Timer");
		fm.Garage = Painel("Garage");
		fm.HUD = new[] { Painel("HUD 0", true), Painel("HUD 1", true) };
		fm.inGameMoney = Ui<Text>("inGameMoney", fm.HUD[0].transform);
		fm.ObjetivoHUD = Ui<Text>("ObjetivoHUD", fm.HUD[0].transform);
	}
}
