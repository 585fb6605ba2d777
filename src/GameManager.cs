/*
 * Runs both the car showroom and the driving scene, and the scene name ("Try" or "Cidade") decides
 * whether the store is built, which banner call runs, whether stat sliders are filled and whether
 * brakes get a bonus. Awake loads money, the chosen chassis, wheel, paint and suspension from
 * PlayerPrefs, then MakeCar binds the chosen chassis, its wheel meshes and its upgraded stats to
 * the RCCCarControllerV2 reference. UI buttons call the public methods to cycle chassis, preview
 * and buy wheels and cars, buy stat upgrades in two steps (SetBoostType prices, increaseBoost
 * charges) and edit paint and suspension. Each purchase deducts _dinheiro and writes it back to
 * PlayerPrefs. Update applies the live edits chosen by ReturnColor, moves the camera target
 * between posX1 and posX2, and refreshes the money label after the static rewarded-ad callback
 * raises UpdateHud.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
	[Header("Configuração da suspensão")]
	public Slider ScrollSuspensao;
	/// <summary>
	/// Saved suspension distance; Awake treats a stored 0 as unset and replaces it with 0.25.
	/// </summary>
	public float valueSuspensao = 0;
    /// <summary>
    /// While true, Update copies the suspension slider into all four WheelColliders every frame;
    /// ReturnColor(1) turns it on.
    /// </summary>
    private bool ChangeSuspensao;

    public AudioClip[] Sounds;
	public AudioSource _audioSource;

	/// <summary>
	/// End points for lookTo[0]: goBack moves it to posX1, goForward to posX2.
	/// </summary>
	public Vector3 posX1, posX2;

    /// <summary>
    /// Per-chassis stats and price, indexed by CurrentChassis in step with Chassis, ComPosition,
    /// the Locais_* lists and CarrosComprados.
    /// </summary>
    public List<CarClass> Car;
	
	public Slider _Velocidade, _Freio, _Aceleracao;
	public Text money_Upgrade, MoneyText, Dinheiro;
	/// <summary>
	/// Static so the static ad callback HandleShowResult2 can credit it.
	/// </summary>
	public static int _dinheiro;
	public Slider Velocidade,Aceleracao,Freio;
    public RCCCarControllerV2 RccAcess;
    public GameObject _Button;

    public List<Material> Materiais;
	public Transform[] Parentes;

    public List<GameObject> Locais_Frente_R;
    public List<GameObject> Locais_Frente_L;
    public List<GameObject> Locais_Atras_R;
    public List<GameObject> Locais_Atras_L;

    public GameObject RodasFrente_R, RodasFrente_L, RodasAtras_R, RodasAtras_L;
	/// <summary>
	/// Store wheels; an index here matches the wheel mesh name suffix, RodasCompradas and the child
	/// order MakeStore builds under Parentes[0].
	/// </summary>
	public List<itemClass> Wheels = new List<itemClass> ();

    public Transform _collider_Frente_R, _collider_Frente_L, _collider_Atras_R, _collider_Atras_L;

    public Transform[] Chassis, moveTo, lookTo;
	public bool[] Booleans;


    public Transform _camera;
	/// <summary>
	/// Material of the current chassis' "localColor" child; MakeCar reassigns it, so paint edits
	/// always reach the visible car.
	/// </summary>
	public Material Teste;
	public Scrollbar Try;


	public Slider Fosco;
	/// <summary>
	/// FoscoLevel is rebuilt by UpdateMyColor and sampled with the Fosco slider.
	/// </summary>
	public Gradient PossivelColor, PrimaryColor, SecondaryColor,FoscoLevel;

	public bool ChangeColor, ChangeFosco;
	public float CurrentColor,CurrentFosco;
	public int CurrentChassis,CurrentWheel,CurrentItem;
	/// <summary>
	/// Upgrade amounts for the current chassis, read by MakeCar; speed grows by 10 per purchase,
	/// acceleration and brake by 100, and the first decimal digit is taken as the level.
	/// </summary>
	private int boost_Velocidade, boost_Aceleracao,boost_Freio;



	/// <summary>
	/// Raised by Raycasting when the pointer ray hits the object named "MoveArea".
	/// </summary>
	public static bool canRotate;
	string BoostType;
	public int UpgradeMax; public int UpgradeCost; public GameObject ConfirmaText, TerminouText,SemDinheiroText;
  public Text ConfirmaText_Item;
  /// <summary>
  /// Price computed by SetBoostType and charged by setBoost, so SetBoostType must run before
  /// increaseBoost.
  /// </summary>
  public int CustoTotal;
		public bool goForward, goBack;
		public GameObject[] actives;
    public GameObject[] Arrays;
		 public Transform Pitstop;
		 bool _backRotation;

		public void PlaySound(int iD)
		{
			_audioSource.PlayOneShot(Sounds[iD]);
		}
    /// <summary>
    /// Mirrors of the PlayerPrefs flags "BuyWheel"+i and "CarrosComprados"+i; 0 means not owned.
    /// </summary>
    public int[] RodasCompradas;
    public int[] CarrosComprados;
    public GameObject MoneyBG;
    public Transform[] ComPosition;
    public Transform Com;
    public GameObject[] HideObject;
    public GameObject[] ShowObject;
    public GameObject[] OnlyHide;
    public Text PriceCar;
    public Text PriceCarConfirmation;

    public GameObject BuyButton;
    public GameObject EndLoad;
/// <summary>
/// Static flag set by the reward callback; Update redraws the money label and clears it.
/// </summary>
public static bool UpdateHud= false;
		/// <summary>
		/// Switches between the owned view (HideObject on, ShowObject off) and the not-owned view
		/// (the reverse, plus OnlyHide off); origin "GameManager" forces the owned view, as BuyCar
		/// needs before the ownership entry changes.
		/// </summary>
		public void verifyCar(string origem)
		{
      if (origem == "GameManager")
      {
        for (int a =0; a < HideObject.Length; a++)
        {
          HideObject[a].gameObject.SetActive(true);
        }
        for (int b =0; b <ShowObject.Length; b++)
        {
          ShowObject[b].gameObject.SetActive(false);
        }
				print("Oxi");
      }
			else if (origem != "GameManager")
			{
				if (CarrosComprados[CurrentChassis] > 0)
				{
					for (int c =0; c < HideObject.Length; c++)
					{
						HideObject[c].gameObject.SetActive(true);
					}
					for (int d =0; d <ShowObject.Length; d++)
					{
						ShowObject[d].gameObject.SetActive(false);
					}
				}
				else if (CarrosComprados[CurrentChassis] == 0)
				{
					for (int e =0; e < HideObject.Length; e++)
					{
						HideObject[e].gameObject.SetActive(false);
					}
					for (int f =0; f <ShowObject.Length; f++)
					{
						ShowObject[f].gameObject.SetActive(true);
					}
          // OnlyHide is only switched off here; nothing in this method turns it back on.
          for (int g =0; g <OnlyHide.Length; g++)
          {
            OnlyHide[g].gameObject.SetActive(false);
          }
				}
			}

			// Both price labels are refreshed in every branch.
			PriceCar.text = Car[CurrentChassis].preco.ToString();
			PriceCarConfirmation.text = Car[CurrentChassis].preco.ToString();

    }


		/// <summary>
		/// Order matters: the ownership flags are forced before the arrays read them, and the
		/// chassis index must be loaded before MakeCar and ChangeItem use it.
		/// </summary>
		void Awake () {
	             if (Advertisement.isSupported) {
	             Advertisement.allowPrecache = true;
	             Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
	             }

					 // Chassis 0 and 1 and wheels 0 and 1 are marked owned on every start.
					 PlayerPrefs.SetInt("BuyWheel"+0, 1);
					 PlayerPrefs.SetInt("BuyWheel"+1,1);
					 PlayerPrefs.SetInt("CarrosComprados"+0,1);
					 PlayerPrefs.SetInt("CarrosComprados"+1,1);

valueSuspensao = PlayerPrefs.GetFloat("valueSuspensao");
if (valueSuspensao == 0)
{
valueSuspensao = 0.25f;
}

					 _dinheiro = PlayerPrefs.GetInt ("_dinheiro");


		CurrentFosco  = PlayerPrefs.GetFloat ("CurrentFosco");
				CurrentColor  = PlayerPrefs.GetFloat ("CurrentColor");
				CurrentChassis  = PlayerPrefs.GetInt ("CurrentChassis");
				CurrentWheel  = PlayerPrefs.GetInt ("CurrentWheel");

// One-time grant: the "isFirstGame" flag stops the 10000 bonus from repeating on later starts.
if (PlayerPrefs.GetInt("isFirstGame") == 0){
	_dinheiro += 10000;
	PlayerPrefs.SetInt("_dinheiro", _dinheiro);
	PlayerPrefs.SetInt("isFirstGame", 1);
}

        // Both arrays must be at least as long as the saved indexes they are read with.
        for (int i = 0; i < CarrosComprados.Length; i++){
          CarrosComprados[i] = PlayerPrefs.GetInt("CarrosComprados"+i); }

        for (int i = 0; i < RodasCompradas.Length; i++){
          RodasCompradas[i] = PlayerPrefs.GetInt("BuyWheel"+i); }

        // Store buttons exist only in the "Try" scene.
        if (Application.loadedLevelName == "Try")
        {
          MakeStore ();
        }
        MakeCar ();
        // "ok" matches neither direction, so the index stays put and the saved chassis is just
        // shown and painted.
        ChangeItem ("Chassis","ok");
		}


		void Start () {
		if (Application.loadedLevelName == "Cidade")
		{
			AdmobVNTIS._showBanner();
		}
        else if (Application.loadedLevelName == "Try")
        {
                        AdmobVNTIS._hideBanner();
        }
			AdmobVNTIS_Interstitial._get();
		// Zone 0 shows the default ad with no reward if it is ready.
		setAd(0);

			if (Application.loadedLevelName == "Try")
			{
			_camera.LookAt(lookTo[0].position);
			}
			// Sliders are restored before UpdateMyColor, which reads Try.value and Fosco.value.
			Try.value = CurrentColor;
			Fosco.value = CurrentFosco;
ScrollSuspensao.value = valueSuspensao;
		UpdateMyColor();
			Dinheiro.text = _dinheiro.ToString();
		}
		/// <summary>
		/// A hit on "MoveArea" allows rotation, a hit on anything else forbids it, and a miss
		/// leaves canRotate unchanged.
		/// </summary>
		void Raycasting()
		{
    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
    RaycastHit hit;
		if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
        if(hit.transform.name == "MoveArea") {
						canRotate = true;
        }
        else if (canRotate == true)
				{
				 	canRotate = false;
				}
    }

		}
		/// <summary>
		/// Points Teste and the center of mass at the current chassis, moves the four wheel
		/// colliders to that chassis' anchors, shows only the matching wheel meshes, and loads that
		/// chassis' upgrades into the controller stats.
		/// </summary>
		void MakeCar () {
			//chassis


			Teste = Chassis [CurrentChassis].transform.FindChild ("localColor").GetComponent<Renderer> ().material;
      RccAcess.COM = ComPosition[CurrentChassis];
////////////////////////WheelCollider



_collider_Frente_R.position = Locais_Frente_R[CurrentChassis].transform.position;
_collider_Frente_L.position = Locais_Frente_L[CurrentChassis].transform.position;
_collider_Atras_R.position = Locais_Atras_R[CurrentChassis].transform.position;
_collider_Atras_L.position = Locais_Atras_L[CurrentChassis].transform.position;


      // Every child is hidden first and only the one named with CurrentWheel is shown again; for
      // example CurrentWheel 3 keeps "Roda R 3" on the right sides and "Roda _ L 3" on the left.
      foreach (Transform Calotas in RodasFrente_R.transform)
      {
        if (Calotas)
        {
          Calotas.gameObject.SetActive(false);
        }
        if (Calotas.transform.name == ("Roda R " + CurrentWheel))
        {
          Calotas.gameObject.SetActive(true);
          // The colliders were moved to the new chassis above, so the meshes take its positions.
          Calotas.transform.position = _collider_Frente_R.transform.position;
          RccAcess.FrontRightWheelTransform = Calotas;
        }
      }
      foreach (Transform Calotas in RodasFrente_L.transform)
      {
        if (Calotas)
        {
          Calotas.gameObject.SetActive(false);
        }
        if (Calotas.transform.name == ("Roda _ L " + CurrentWheel))
        {
          Calotas.gameObject.SetActive(true);
          Calotas.transform.position = _collider_Frente_L.transform.position;
          RccAcess.FrontLeftWheelTransform = Calotas;
        }
      }
      foreach (Transform Calotas in RodasAtras_R.transform)
      {
        if (Calotas)
        {
          Calotas.gameObject.SetActive(false);
        }
        if (Calotas.transform.name == ("Roda R " + CurrentWheel))
        {
          Calotas.gameObject.SetActive(true);
          Calotas.transform.position = _collider_Atras_R.transform.position;
          RccAcess.RearRightWheelTransform = Calotas;
        }
      }
      foreach (Transform Calotas in RodasAtras_L.transform)
      {
        if (Calotas)
        {
          Calotas.gameObject.SetActive(false);
        }
        if (Calotas.transform.name == ("Roda _ L " + CurrentWheel))
        {
          Calotas.gameObject.SetActive(true);
          Calotas.transform.position = _collider_Atras_L.transform.position;
          RccAcess.RearLeftWheelTransform = Calotas;
        }
      }

      // Upgrade keys are per chassis, so switching cars switches upgrades.
      boost_Velocidade = PlayerPrefs.GetInt("Velocidade"+CurrentChassis);
      boost_Aceleracao = PlayerPrefs.GetInt("Aceleracao"+CurrentChassis);
      boost_Freio = PlayerPrefs.GetInt("Freio"+CurrentChassis);
			if (Application.loadedLevelName == "Try")
			{
				_Velocidade.value = Car[CurrentChassis]._velocidade+boost_Velocidade;
				_Aceleracao.value = Car[CurrentChassis]._aceleracao+boost_Aceleracao;
				_Freio.value = Car[CurrentChassis]._freio+boost_Freio;
			}
      RccAcess.maxspeed = Car[CurrentChassis]._velocidade+boost_Velocidade;

// Example: _freio 1000 with boost 200 gives brake 3000 in "Cidade" and 1200 elsewhere.
if (Application.loadedLevelName == "Cidade")
{
  RccAcess.brake = Car[CurrentChassis]._freio+boost_Freio+1800;
}
else {
  RccAcess.brake = Car[CurrentChassis]._freio+boost_Freio;

}
      RccAcess.engineTorque = Car[CurrentChassis]._aceleracao+boost_Aceleracao;
// Uses the saved suspension value, not the live slider.
UpdateSuspensao(1);
		}

		/// <summary>
		/// Charges CustoTotal from the last SetBoostType call; if the level is already UpgradeMax
		/// or the money is short it only shows SemDinheiroText. Example: boost_Velocidade 30 reads
		/// as "30", level 3, and a purchase makes it 40.
		/// </summary>
		public void setBoost (string Type) {
			if(Type == "Velocidade") {
				string digitos = boost_Velocidade.ToString ();
				int nivel = int.Parse (digitos [0].ToString ());
				if (nivel >= UpgradeMax || _dinheiro < CustoTotal) {
					SemDinheiroText.SetActive(true);
				} else {
					boost_Velocidade += 10;
					PlayerPrefs.SetInt ("Velocidade" + CurrentChassis, boost_Velocidade);
					_Velocidade.value = Car[CurrentChassis]._velocidade+boost_Velocidade;
					_dinheiro = _dinheiro-CustoTotal;
					PlayerPrefs.SetInt ("_dinheiro", _dinheiro);
					Dinheiro.text = _dinheiro.ToString ();
				}
			} else if (Type == "Aceleracao") {
				string digitos = boost_Aceleracao.ToString ();
				int nivel = int.Parse (digitos [0].ToString ());
				if (nivel >= UpgradeMax || _dinheiro < CustoTotal) {
					SemDinheiroText.SetActive(true);
				} else {
					boost_Aceleracao += 100;
					PlayerPrefs.SetInt ("Aceleracao" + CurrentChassis, boost_Aceleracao);
					_Aceleracao.value = Car[CurrentChassis]._aceleracao+boost_Aceleracao;
					_dinheiro = _dinheiro-CustoTotal;
					PlayerPrefs.SetInt ("_dinheiro", _dinheiro);
					Dinheiro.text = _dinheiro.ToString ();
				}
			} else if (Type == "Freio") {
				string digitos = boost_Freio.ToString ();
				int nivel = int.Parse (digitos [0].ToString ());
				if (nivel >= UpgradeMax || _dinheiro < CustoTotal) {
					SemDinheiroText.SetActive(true);
				} else {
					boost_Freio += 100;
					PlayerPrefs.SetInt ("Freio" + CurrentChassis, boost_Freio);
					_Freio.value = Car[CurrentChassis]._freio+boost_Freio;
					_dinheiro = _dinheiro-CustoTotal;
					PlayerPrefs.SetInt ("_dinheiro", _dinheiro);
					Dinheiro.text = _dinheiro.ToString ();
				}
			}
		}
		/// <summary>
		/// Remembers the stat for increaseBoost and prices the next level as UpgradeCost times
		/// (level + 1). Example: UpgradeCost 500 and boost_Aceleracao 200 give level 2 and a cost
		/// of 1500.
		/// </summary>
		public void SetBoostType (string Type)
		{
			BoostType = Type;

			if (Type == "Velocidade") {
				string digitos = boost_Velocidade.ToString ();
				int nivel = int.Parse (digitos [0].ToString ());
				if (nivel < UpgradeMax) {
          ConfirmaText.SetActive(true);
					nivel += 1;
					CustoTotal = UpgradeCost * nivel;
          money_Upgrade.text = CustoTotal.ToString();
				} else {
  					TerminouText.SetActive(true);
				}
			} else if (Type == "Aceleracao") {
				string digitos = boost_Aceleracao.ToString ();
				int nivel = int.Parse (digitos [0].ToString ());
				if (nivel < UpgradeMax) {
					ConfirmaText.SetActive(true);
					nivel += 1;
					CustoTotal = UpgradeCost * nivel;
          money_Upgrade.text = CustoTotal.ToString();
				} else {
					TerminouText.SetActive(true);
				}
			} else if (Type == "Freio") {
				string digitos = boost_Freio.ToString ();
				int nivel = int.Parse (digitos [0].ToString ());
				if (nivel < UpgradeMax) {
					ConfirmaText.SetActive(true);
					nivel += 1;
					CustoTotal = UpgradeCost * nivel;
          money_Upgrade.text = CustoTotal.ToString();
				} else {
					TerminouText.SetActive(true);
				}
			}


		}
		public void increaseBoost (){
			setBoost (BoostType);
		}
		/// <summary>
		/// Creates one button per Wheels entry under Parentes[0] in list order, so child index
		/// equals wheel index, which Buyitem relies on; an owned wheel has the button's first child
		/// hidden.
		/// </summary>
		void MakeStore(){
			int indice = 0;
			foreach(itemClass item in Wheels)
			{

				GameObject botao = Instantiate(_Button);
				BotaoScript bs = botao.GetComponent<BotaoScript>();
				bs._Sprite.sprite = item._sprite;
				// The buttons take the item's own event objects as their click handlers.
				bs._Button.onClick = item._event;
        bs._Button2.onClick = item._event2;

				botao.transform.SetParent(Parentes[0]);
        	botao.transform.localScale = Vector3.one;
          if (RodasCompradas[indice] == 1)
          {
            botao.transform.GetChild(0).gameObject.SetActive(false);
          }
					indice++;
			}
		}
		//Button
		public void ChangeCar(string Direction)
		{
			ChangeItem("Chassis",Direction);
			MakeCar ();
		Teste.SetColor("_ReflectColor", FoscoLevel.Evaluate(Fosco.value));

		}

		/// <summary>
		/// Hides the current chassis, steps the index with wrap-around, then shows and paints the
		/// new one from CurrentColor. Example with 5 chassis: Left from 0 sets 5 and decrements to
		/// 4.
		/// </summary>
		void ChangeItem(string Oque, string Argumento)
		{
			Chassis[CurrentChassis].gameObject.SetActive(false);
			if (Argumento == "Right") {
				// Right wraps at the last index of Chassis, as Left does.
				if (CurrentChassis == Chassis.Length - 1)
				{
					CurrentChassis = 0;
				}
				else
				{
				CurrentChassis++;
				}print(CurrentChassis);
			}
			else if (Argumento == "Left")
			{
				if (CurrentChassis == 0)
				{
					CurrentChassis = Chassis.Length;
				}
				CurrentChassis--;
			}
			// Any other Oque value leaves the new chassis hidden.
			if (Oque == "Chassis")
			{
				Chassis[CurrentChassis].gameObject.SetActive(true);
				Chassis[CurrentChassis].transform.FindChild("localColor").GetComponent<Renderer>().material.SetColor("_Color",  PrimaryColor.Evaluate(CurrentColor));
				Chassis[CurrentChassis].transform.FindChild("localColor").GetComponent<Renderer>().material.SetColor("_SpecColor",  SecondaryColor.Evaluate(CurrentColor));
				Chassis[CurrentChassis].transform.FindChild("localColor").GetComponent<Renderer>().material.SetColor("_ReflectColor",  SecondaryColor.Evaluate(CurrentColor));
			}
		}
		/// <summary>
		/// Rebuilds FoscoLevel as an opaque two-key gradient from the secondary color at Try.value
		/// to black, then samples it at Fosco.value: 0 gives that color, 1 gives black, 0.5 a
		/// midpoint.
		/// </summary>
		void UpdateMyColor()
		{
			GradientColorKey[] gck;
			GradientAlphaKey[] gak;
			gck = new GradientColorKey[2];
			gck[0].color = SecondaryColor.Evaluate(Try.value);
			gck[0].time = 0.0F;
			gck[1].color = Color.black;
			gck[1].time = 1.0F;
			gak = new GradientAlphaKey[2];
			gak[0].alpha = 1.0F;
			gak[0].time = 0.0F;
			gak[1].alpha = 1.0F;
			gak[1].time = 1.0F;

			FoscoLevel.SetKeys(gck, gak);
			Teste.SetColor("_ReflectColor", FoscoLevel.Evaluate(Fosco.value));
		}
/// <summary>
/// The ownership flag is stored as 1 while the in-memory entry is incremented; verifyCar runs
/// before the entry changes, so it uses its "GameManager" branch.
/// </summary>
public void BuyCar()
{
	if (_dinheiro >= Car[CurrentChassis].preco)
	{

		verifyCar("GameManager");
		_dinheiro = _dinheiro - Car[CurrentChassis].preco;
		PlayerPrefs.SetInt("CarrosComprados"+CurrentChassis, 1);
		PlayerPrefs.SetInt("_dinheiro", _dinheiro);
    CarrosComprados[CurrentChassis] += 1;
    Dinheiro.text = _dinheiro.ToString();
	}
else
{
	SemDinheiroText.SetActive(true);
}
}
		/// <summary>
		/// Arg is a two-digit wheel id followed by "+" or "-"; "03+" shows wheel 3's price and the
		/// buy button, "03-" hides them. Either way the wheel becomes CurrentWheel and is previewed
		/// by MakeCar.
		/// </summary>
		public void BuyItem(string Arg)
		{

        int Id = int.Parse(Arg.Substring(0, 2));
        string ops = Arg[2].ToString();
        if (ops == "+")
        {
          MoneyBG.SetActive(true);
          ConfirmaText_Item.text = Wheels[Id].Cost.ToString();
					MoneyText.text = Wheels[Id].Cost.ToString();
          if (!BuyButton.activeSelf)
          {
            BuyButton.SetActive(true);
          }
        }
        else if (ops == "-")
        {
          if (MoneyBG)
          {
            MoneyBG.SetActive(false);
          }

          if (BuyButton.activeSelf)
          {
            BuyButton.SetActive(false);
          }
        }
        CurrentWheel=Id;
      MakeCar();
		}


		/// <summary>
		/// Buys CurrentWheel as last set by BuyItem; the interstitial call runs whether or not the
		/// purchase succeeded.
		/// </summary>
		public void Buyitem()
		{
      if (_dinheiro >= Wheels[CurrentWheel].Cost)
      {
      PlayerPrefs.SetInt("BuyWheel"+CurrentWheel, 1);
			_dinheiro = _dinheiro-Wheels[CurrentWheel].Cost;
      Parentes[0].GetChild(CurrentWheel).transform.GetChild(0).gameObject.SetActive(false);
			Dinheiro.text = _dinheiro.ToString();
			PlayerPrefs.SetInt("_dinheiro", _dinheiro);
      if (MoneyBG)
      {
        MoneyBG.SetActive(false);
      }
      if (BuyButton.activeSelf)
      {
        BuyButton.SetActive(false);
      }
}
else {
  SemDinheiroText.SetActive(true);
}
AdmobVNTIS_Interstitial._showInterstitialImmediately();
		}
		/// <summary>
		/// Money is not saved here because every change to _dinheiro already writes it.
		/// </summary>
		public void SavePlayerPrefs ()
		{
		PlayerPrefs.SetInt ("CurrentChassis", CurrentChassis);
		PlayerPrefs.SetInt ("CurrentWheel", CurrentWheel);
    PlayerPrefs.SetFloat ("CurrentColor", Try.value);
		}

		IEnumerator waitForStart(){
			yield return new WaitForSeconds (0.7f);
		Application.LoadLevel ("Cidade");
}
		/// <summary>
		/// Saves the selection, then after the 0.7 second coroutine loads "Cidade"; the coroutine
		/// is started by its name string.
		/// </summary>
		public void Jogar()
		{
			EndLoad.SetActive(true);
			SavePlayerPrefs();
			StartCoroutine ("waitForStart");
		}
	public void setAd (int Zone) {
		ShowRewardedAd(Zone);
	}
	/// <summary>
	/// 0 enables live paint and commits the Fosco and suspension sliders to PlayerPrefs, 1 enables
	/// live suspension and Fosco editing, 999 stops all three; other values change nothing.
	/// </summary>
	public void ReturnColor (int Type)
	{
		if (Type == 0) {
		ChangeColor = true; ChangeSuspensao = false; ChangeFosco = false;
	valueSuspensao = ScrollSuspensao.value;
	PlayerPrefs.SetFloat ("CurrentFosco", Fosco.value);
	PlayerPrefs.SetFloat ("valueSuspensao", ScrollSuspensao.value);
		}
		else if (Type == 1)
		{ ChangeColor = false; ChangeSuspensao = true;

			ChangeFosco = true;

		} else if (Type == 999)
		{
			ChangeColor = false;
			ChangeFosco = false; ChangeSuspensao = false;
		}
	}

			/// <summary>
			/// Zone 0 shows "defaultZone" with the non-rewarding callback, zone 1 shows
			/// "rewardedVideoZone" with the one that pays; nothing is shown when the zone is not
			/// ready, and options.pause pauses the game while it plays.
			/// </summary>
			public static void ShowRewardedAd (int Zone) {
	if (Zone == 0) {
      string zoneId = "defaultZone";
  		if (string.IsNullOrEmpty (zoneId))
			 	zoneId = null;

				ShowOptions options = new ShowOptions ();
				options.pause = true;
				options.resultCallback = HandleShowResult;

  		if (Advertisement.isReady (zoneId))
			 	Advertisement.Show (zoneId, options);
        }

				        else if (Zone == 1) {
	      string zoneId = "rewardedVideoZone";
	  		if (string.IsNullOrEmpty (zoneId))
				 	zoneId = null;

					ShowOptions options = new ShowOptions ();
					options.pause = true;
					options.resultCallback = HandleShowResult2;

	  		if (Advertisement.isReady (zoneId))
				 	Advertisement.Show (zoneId, options);
	        }
	}
	public static void HandleShowResult (ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
	/// <summary>
	/// A finished video grants 500; being static it cannot reach the label, so it raises UpdateHud
	/// for Update.
	/// </summary>
	public static void HandleShowResult2 (ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			_dinheiro +=500;
			PlayerPrefs.SetInt("_dinheiro", _dinheiro);
			UpdateHud = true;
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
/// <summary>
/// tipo 0 applies the live slider, tipo 1 the stored valueSuspensao; other values do nothing.
/// </summary>
void UpdateSuspensao(int tipo){
	if (tipo == 0)
	{
_collider_Frente_R.GetComponent<WheelCollider>().suspensionDistance = ScrollSuspensao.value;
_collider_Frente_L.GetComponent<WheelCollider>().suspensionDistance = ScrollSuspensao.value;
_collider_Atras_R.GetComponent<WheelCollider>().suspensionDistance = ScrollSuspensao.value;
_collider_Atras_L.GetComponent<WheelCollider>().suspensionDistance = ScrollSuspensao.value;
	}
	else if (tipo == 1) {
_collider_Frente_R.GetComponent<WheelCollider>().suspensionDistance = valueSuspensao;
_collider_Frente_L.GetComponent<WheelCollider>().suspensionDistance = valueSuspensao;
_collider_Atras_R.GetComponent<WheelCollider>().suspensionDistance = valueSuspensao;
_collider_Atras_L.GetComponent<WheelCollider>().suspensionDistance = valueSuspensao;
	}
}
		// Update is called once per frame
		void Update () {
			// Runs only while ReturnColor(1) is active, so the slider drives the colliders live.
			if (ChangeSuspensao)
			{
			UpdateSuspensao(0);
			}
if (UpdateHud)
{
	Dinheiro.text = _dinheiro.ToString();
	UpdateHud = false;
}

		  if (Application.loadedLevelName != "Cidade")
		  {
			Raycasting();
		  }
		// U wipes all saved data; P adds 99999 in memory only, which reaches PlayerPrefs at the
		// next money write.
		if (Input.GetKeyDown (KeyCode.U)) {
			PlayerPrefs.DeleteAll ();
		} else if (Input.GetKeyDown (KeyCode.P)) {
			_dinheiro = _dinheiro + 99999;
		}
    if (Input.GetKeyDown(KeyCode.RightArrow)) {ChangeItem("Chassis", "Right");
			MakeCar();
    } else if (Input.GetKeyDown(KeyCode.LeftArrow)) {ChangeItem("Chassis", "Left");
			MakeCar();
    }

		// Live paint wins over live Fosco editing when both flags are set.
		if (ChangeColor) {
			Teste.SetColor ("_Color",  PrimaryColor.Evaluate (Try.value));
			Teste.SetColor ("_SpecColor",  SecondaryColor.Evaluate (Try.value));
			Teste.SetColor ("_ReflectColor",  SecondaryColor.Evaluate (Try.value));
			UpdateMyColor ();
		} else if (ChangeFosco) {
			Teste.SetColor("_ReflectColor", FoscoLevel.Evaluate(Fosco.value));
		}






		if (Input.GetKeyDown (KeyCode.X)) {
			PlayerPrefs.SetFloat ("CurrentFosco", Fosco.value);
		}
			if (Input.GetKey (KeyCode.Space))
			{
			}

		if (Input.GetKey (KeyCode.K))
		{
			Pitstop.transform.rotation = Quaternion.Slerp(Pitstop.rotation, Quaternion.Euler(0,22f,0), Time.deltaTime*2);
		}
				// Moves the look target toward posX2 at 2 units per second; within 0.1 of it the
				// menu objects appear and the move ends.
				if (goForward == true)
				{
					_camera.LookAt(lookTo[0].position);
						lookTo[0].position = Vector3.MoveTowards(lookTo[0].position, posX2, 2 * Time.deltaTime);
						if((lookTo[0].position - posX2).magnitude < 0.1f)
						{
							ActiveAll("true");
								goForward = false;
						}
				} else if (goBack == true) {
					// Going back hides the menu at once and starts the pitstop return rotation.
					ActiveAll("false");
						_camera.LookAt(lookTo[0].position);
						lookTo[0].position = Vector3.MoveTowards(lookTo[0].position, posX1, 2 * Time.deltaTime);
						if((lookTo[0].position - posX1).magnitude < 0.1f)
						{
								goBack = false;
						}
				}

				if (_backRotation) {
					backRotation();
				}
		}

		public void GoAway (string direction) {
					if (direction == "Forward"){goForward = true;}
								else if (direction == "Back") {goBack = true;}

		}
		/// <summary>
		/// "true" shows actives and Arrays[0] while hiding Arrays[1]; "false" does the reverse and
		/// sets _backRotation.
		/// </summary>
		void ActiveAll (string direction)
		{
			if (direction == "true"){
				for (int i = 0; i < actives.Length; i++){
				  actives[i].SetActive(true);
				}
      Arrays[0].SetActive(true);
      Arrays[1].SetActive(false);
			}
			else if (direction == "false"){
_backRotation = true;
				for (int i = 0; i < actives.Length; i++){
				  actives[i].SetActive(false);
				}
        Arrays[1].SetActive(true);
        Arrays[0].SetActive(false);
			}
		}

		/// <summary>
		/// Each frame covers a Time.deltaTime*2 fraction of the remaining turn.
		/// </summary>
		void backRotation ()
		{
			Pitstop.transform.rotation = Quaternion.Slerp(Pitstop.rotation, Quaternion.Euler(0,22f,0), Time.deltaTime*2);
			// Turns back toward 22 degrees, as the K key does, and stops inside 21.5–22.5.
			if (Pitstop.eulerAngles.y >= 21.5f) {
				if (Pitstop.eulerAngles.y <= 22.5f) {
				_backRotation = false;
			}}
		}

    public void OpenURL(string URL)
    {
      Application.OpenURL(URL);
    }

		public void loadScene (string ceneName)
		{
			Application.LoadLevel (ceneName);
		}
}
