/*
 * Runs a parking-mission loop. StartGame picks a random target spot. Every frame Update casts a
 * ray down from each of the four wheels, and when all four rest on ground tagged "Ponto" a
 * 3-second isDone countdown finishes that spot. A mission needs one to three spots, depending on
 * CurrentLevel; after the last one, isDoneFunction pays the reward, raises the level and saves
 * both to PlayerPrefs, while running out of lives ends the mission through LoseGame instead.
 * Finished targets move from Alvo to AlvoUsado, so a spot repeats only after every spot has been
 * used.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class FaseManager : MonoBehaviour
{

    //  Levels  //
    public RCCCarCamera _cameraConfig;
    public int LevelAtual;
    public int Objetivo;
    public Transform AlvoPrincipal;
    public Transform Seta;
    public Transform Seta_Objetivo;
    public bool AlvoAtivo;
    /// <summary>
    /// StartGame lowers this by one; when Update sees zero it shows a rewarded ad and sets it back
    /// to 3, so an ad follows every third mission start. Being static, the count carries over scene
    /// loads.
    /// </summary>
    public static int CounterForAds= 3;
    //  fim Levels  //

    //  controle da detecção de pneus no estacionamento    //
    public WheelCollider wheel_FL;
    public WheelCollider wheel_FR;
    public WheelCollider wheel_RL;
    public WheelCollider wheel_RR;
    /// <summary>
    /// Each is set while the ray under that wheel hits a "Ponto" collider; Update needs all four at
    /// once to start the finishing countdown.
    /// </summary>
    public bool bool_FL;
    public bool bool_FR;
    public bool bool_RL;
    public bool bool_RR;
    /// <summary>
    /// Same per-wheel flags for ground tagged "Missao"; all four true shows MissaoIcon.
    /// </summary>
    public bool Mission_Bool_FL;
    public bool Mission_Bool_FR;
    public bool Mission_Bool_RL;
    public bool Mission_Bool_RR;
    /// <summary>
    /// Length of the downward wheel rays; a wheel whose ray hits nothing within it keeps both of
    /// its flags unchanged.
    /// </summary>
    public float Dist;
    private RaycastHit hit;
    //  fim controle da detecção de pneus no estacionamento  //

    //  Missoes    //
    public GameObject MissaoIcon;
    public GameObject ObjetivoScreen;
    public GameObject ConclusaoScreen;
    public GameObject PerdeuScreen;
    //  fim Missoes    //

    //  Missão    //
    public List<Transform> Missao = new List<Transform>();
    /// <summary>
    /// Targets still open for random picking; finished ones go to AlvoUsado and come back all
    /// together once Alvo is empty.
    /// </summary>
    public List<Transform> Alvo = new List<Transform>();
    public List<Transform> AlvoUsado = new List<Transform>();
    private Vector3 dir = Vector3.down;
    /// <summary>
    /// Index into Alvo of the current target, chosen in MakeObjectivo and read again when that
    /// target is finished to move it to AlvoUsado, so Alvo must not be reordered in between.
    /// </summary>
    private int random;
    //  fim Missão    //

    //  Colisao  //
    public GameObject Colisor;
    /// <summary>
    /// Lives for the running mission: isHit removes one only while onMission, Update ends the
    /// mission at zero or below, and ResetLife sets 3.
    /// </summary>
    [Header("Vida")]
    public int vidas;
    //  fim  Colisao  //

    //  na missão ou nao //
    public static bool onMission;//
    /// <summary>
    /// Outcome handed to isDoneFunction when the countdown ends: Update writes "Conclusao" while
    /// parked and "Perdeu" when lives run out.
    /// </summary>
    private string state;
    //  na missão ou nao  //

    //  money n stuff   //
    public GameObject[] HUD;
    /// <summary>
    /// _objetivo is the number of spots the level requires; current_objetivo is how many are still
    /// left in the running mission.
    /// </summary>
    public int _objetivo, current_objetivo;
    /// <summary>
    /// _dinheiro_ganhar is the reward for finishing CurrentLevel, 100 per level.
    /// </summary>
    public int CurrentLevel, _dinheiro_ganhar;
    public int _dinheiro;
    public Text Objetivo_Missao;
    public Text Objetivo_Estacionar;
    public Text Objetivo_Recompensa;
    public Text inGameMoney;
    public Text ObjetivoHUD;
    //  fim money n stuff  //

    // controle de objetos do UI //
    public GameObject Timer;
    public GameObject Garage;
    // fim controle de objetos do UI //

    #region Moedas no mapa
    public GameObject[] Coins;
    public float TimerForCoins;
    public int MoneyWin;
    /// <summary>
    /// When true, the next Update adds MoneyWin to the balance, and UpdateMoneyHUD then clears it,
    /// so each raise pays once. This class only clears it.
    /// </summary>
    public static bool UpdatePrimaryHud;
    #endregion
    // fim Moedas no mapa

    // GARAGE
    IEnumerator ResetCoins(float TimerForCoins)
    {
        yield return new WaitForSeconds(TimerForCoins);
        for (int i = 0; i < Coins.Length; i++)
        {
            if (!Coins[i].activeSelf)
                Coins[i].SetActive(true);
        }
        StartCoroutine("ResetCoins", TimerForCoins);
    }

    /// <summary>
    /// Leaves the Garage overlay on screen for 0.7 s before loading the "Try" scene; goGarage
    /// starts it.
    /// </summary>
    IEnumerator GarageTimer()
    {
        yield return new WaitForSeconds(.7f);
        Application.LoadLevel("Try");
    }

    public void goGarage()
    {
        Garage.SetActive(true);
        StartCoroutine("GarageTimer");
    }
    /// <summary>
    /// Shows and saves the balance, and shows spots left over spots required, or "-- / --" when no
    /// target is active. Clearing UpdatePrimaryHud here is what keeps Update from adding MoneyWin
    /// again on the next frame.
    /// </summary>
    public void UpdateMoneyHUD()
    {
        inGameMoney.text = _dinheiro.ToString();
        PlayerPrefs.SetInt("_dinheiro", this._dinheiro);
        if (AlvoAtivo == false)
            ObjetivoHUD.text = "-- / --";      //Usado para atualizar o Hud de Objetivo 
        else
            ObjetivoHUD.text = current_objetivo + " / " + _objetivo;
        UpdatePrimaryHud = false;
    }

    /// <summary>
    /// Derives the spot count and reward from CurrentLevel: below 5 needs 1 spot, 5 to 10 needs 2,
    /// 11 to 20 needs 3, and above 20 keeps the previous _objetivo. Level 7, for example, gives 2
    /// spots and a reward of 700. Passing "Yes" refills current_objetivo only when no target is
    /// active, so Update can call it on every parked frame without resetting progress.
    /// </summary>
    public void UpdateHud(string isStart)
    {
        // A fresh install reads 0 from PlayerPrefs, so play starts at level 1.
        if (CurrentLevel == 0)
        {
            CurrentLevel = 1;
        }
        if (CurrentLevel < 5)
        {
            this._objetivo = 1;
            print("here 1");
        }
        else if (CurrentLevel >= 5 && CurrentLevel <= 10)
        {
            this._objetivo = 2;
            print("here 2");
        }
        else if (CurrentLevel >= 10 && CurrentLevel <= 20)
        {
            this._objetivo = 3;
            print("here 3");
        }
        if (isStart == "Yes" && AlvoAtivo == false)
        {
            current_objetivo = _objetivo;
        }
        //Usando pra atualizar informação da tela de Objetivo...
        Objetivo_Missao.text = CurrentLevel.ToString();
        Objetivo_Estacionar.text = _objetivo.ToString();
        _dinheiro_ganhar = 100 * CurrentLevel;
        Objetivo_Recompensa.text = _dinheiro_ganhar.ToString();
    }
    /// <summary>
    /// Loads saved progress before Start; for levels up to 20 the stored "_objetivo" is overwritten
    /// at once by UpdateHud.
    /// </summary>
    void Awake()
    {
        _objetivo = PlayerPrefs.GetInt("_objetivo");
        _dinheiro = PlayerPrefs.GetInt("_dinheiro");
        CurrentLevel = PlayerPrefs.GetInt("CurrentLevel");
        UpdateHud("Yes");
    }

    public void isHit()
    {
        if (onMission)
        {
            vidas--;
        }
    }
    public void turnHUD(bool what)
    {
        for (int a = 0; a < HUD.Length; a++)
        {
            HUD[a].gameObject.SetActive(what);
        }
    }
    private void turnMissao(bool what)
    {
        for (int a = 0; a < Missao.Count; a++)
        {
            Missao[a].gameObject.SetActive(what);
        }
    }

    void Start()
    {
        StartCoroutine("ResetCoins", TimerForCoins);
        UpdateMoneyHUD();
    }

    /// <summary>
    /// Starts a target: cancels any pending countdown, hides the mission markers, picks a random
    /// spot from Alvo and points the HUD arrow at it. If Alvo and AlvoUsado are both empty,
    /// Random.Range(0, 0) returns 0 and Alvo[0] throws.
    /// </summary>
    private void MakeObjectivo()
    {
        StopCoroutine("isDone");
        onMission = true;
        turnMissao(false);
        // Once every target has been used, the used ones come back. The index is kept so the
        // finished target can be removed afterwards.
        if (Alvo.Count == 0)
        {
            Alvo.AddRange(AlvoUsado);
            AlvoUsado.Clear();
        }
        random = Random.Range(0, Alvo.Count);
        for (int a = 0; a < Alvo.Count; a++)
        {
            Alvo[random].gameObject.SetActive(true);
        }
        AlvoPrincipal = Alvo[random];
        // The child named "Seta" of the chosen target; Update hides it while all four wheels are
        // on the spot.
        Seta_Objetivo = Alvo[random].FindChild("Seta");
        // Objetivo is a counter separate from current_objetivo and stops at 0.
        if (Objetivo > 0)
            Objetivo--;
        Seta.gameObject.SetActive(true);
        AlvoAtivo = true;
    }

    /// <summary>
    /// Casts one ray down from each wheel and updates that wheel's two flags. A wheel that moves
    /// from "Ponto" onto any other collider clears its flag, hides the timer and stops every isDone
    /// run, so the car must stay fully parked for the whole countdown.
    /// </summary>
    private void Raycasting()
    {
        if (Physics.Raycast(wheel_FL.transform.position, dir, out hit, Dist))
        {
            if (hit.transform.tag == "Ponto")
            {
                bool_FL = true;
            }
            else
                if (bool_FL == true)
                {
                    bool_FL = false;
                    if (Timer.activeSelf == true)
                    {
                        Timer.SetActive(false);
                    }
                    StopCoroutine("isDone");
                }

            if (hit.transform.tag == "Missao")
            {
                Mission_Bool_FL = true;
            }
            else
                if (Mission_Bool_FL == true)
                {
                    Mission_Bool_FL = false;
                }
        }
        if (Physics.Raycast(wheel_FR.transform.position, dir, out hit, Dist))
        {
            if (hit.transform.tag == "Ponto")
            {
                bool_FR = true;
            }
            else
                if (bool_FR == true)
                {
                    bool_FR = false;
                    if (Timer.activeSelf == true)
                    {
                        Timer.SetActive(false);
                    }
                    StopCoroutine("isDone");
                }

            if (hit.transform.tag == "Missao")
            {
                Mission_Bool_FR = true;
            }
            else
                if (Mission_Bool_FR == true)
                {
                    Mission_Bool_FR = false;
                }
        }
        if (Physics.Raycast(wheel_RL.transform.position, dir, out hit, Dist))
        {
            if (hit.transform.tag == "Ponto")
            {
                bool_RL = true;
            }
            else
                if (bool_RL == true)
                {
                    bool_RL = false;
                    if (Timer.activeSelf == true)
                    {
                        Timer.SetActive(false);
                    }
                    StopCoroutine("isDone");
                }

            if (hit.transform.tag == "Missao")
            {
                Mission_Bool_RL = true;
            }
            else
                if (Mission_Bool_RL == true)
                {
                    Mission_Bool_RL = false;
                }
        }
        if (Physics.Raycast(wheel_RR.transform.position, dir, out hit, Dist))
        {
            if (hit.transform.tag == "Ponto")
            {
                bool_RR = true;
            }
            else
                if (bool_RR == true)
                {
                    bool_RR = false;
                    if (Timer.activeSelf == true)
                    {
                        Timer.SetActive(false);
                    }
                    StopCoroutine("isDone");
                }


            if (hit.transform.tag == "Missao")
            {
                Mission_Bool_RR = true;
            }
            else
                if (Mission_Bool_RR == true)
                {
                    Mission_Bool_RR = false;
                }
        }
    }

    public void StartGame()
    {
        MakeObjectivo();
        CounterForAds--;
    }

    public void ResetLife()
    {
        vidas = 3;
    }

    public void LoseGame()
    {
        // Requires a mission to have been started, so AlvoPrincipal is set. A pending countdown
        // must not finish the lost target.
        StopCoroutine("isDone");
        AlvoPrincipal.gameObject.SetActive(false);
        isDoneFunction("Perdeu");
    }

    //  Metodo de parada para troca de manobra    //
    IEnumerator isDone(int segundos)
    {
        // Waits that many seconds. Update passes 3, and Raycasting stops this run if a wheel leaves
        // the spot first.
        yield return new WaitForSeconds(segundos);

        // At level 7, _objetivo is 2: the first finished spot leaves 1 and a new target is picked;
        // the second leaves 0, so isDoneFunction pays 700 and raises the level to 8.
        AlvoPrincipal.gameObject.SetActive(false);
        StopCoroutine("isDone");
        UpdateMoneyHUD();
        if (current_objetivo > 0)
        {
            current_objetivo--;
        }
        if (current_objetivo == 0)
        {
            isDoneFunction(state);
            if (Social.localUser.authenticated)
            {
                // On a win, isDoneFunction has already raised CurrentLevel to the level reached.
                GoogleScript.SetScore(this.CurrentLevel, GoogleScript.Leaderboard_Missao);
            }    
           
            StopCoroutine("isDone");
            
        }
        else
        {
            // Spots remain, and isDoneFunction is not called, so the finished target is retired
            // here before the next one starts.
            print("hewjrwejurn");
            StopCoroutine("isDone");
            AlvoUsado.Add(Alvo[random]);
            Alvo.RemoveAt(random);
            MakeObjectivo();

        }
        if (segundos == 0)
        {
            StopCoroutine("isDone");

                      
        }
        else
        {
            print("fudedo");
        }
        // On the last spot this runs after isDoneFunction has cleared AlvoAtivo, so the HUD then
        // shows "-- / --".
        UpdateMoneyHUD();
    }
    /// <summary>
    /// Ends the mission for either outcome: retires the target and clears the parking flags and
    /// onMission. It then applies "Conclusao" (raise the level, pay the reward, save both) or
    /// "Perdeu" (show the lose screen, lives back to 3); any other string gets only the shared
    /// reset.
    /// </summary>
    public void isDoneFunction(string tipo)
    {
        print("nucci2");

        // Moves the target chosen in MakeObjectivo to AlvoUsado so it is not picked again until
        // every target has been used.
        AlvoUsado.Add(Alvo[random]);
        Alvo.RemoveAt(random);
        if (Timer.activeSelf == true)
        {
            Timer.SetActive(false);
        }
        onMission = false;
        bool_RR = false;
        bool_FL = false;
        bool_FR = false;
        bool_RL = false;
        if (tipo == "Conclusao")
        {
            ConclusaoScreen.SetActive(true);
            turnHUD(false);
            // The level rises before UpdateHud below runs, so the objective screen already shows
            // the next level and its reward.
            CurrentLevel++;
            PlayerPrefs.SetInt("CurrentLevel", CurrentLevel);
            _dinheiro += _dinheiro_ganhar;
            PlayerPrefs.SetInt("_dinheiro", this._dinheiro);
        }
        else if (tipo == "Perdeu")
        {
            PerdeuScreen.SetActive(true);
            turnHUD(false);
            ResetLife();
        }
        // No target is active now, so the count is refilled for the next mission.
        AlvoAtivo = false;
        UpdateHud("Yes");
        Seta.gameObject.SetActive(false);
        turnMissao(true);


    }
    public void ShowInstertital()
    {
        AdmobVNTIS_Interstitial._showInterstitialImmediately();
    }

    public void turnHudVisible(bool visibleOrNot)
    {
        turnHUD(visibleOrNot);
    }
    //  Loop Controle da Missao     //
    void Update()
    {

        if (UpdatePrimaryHud == true)
        {
            _dinheiro += MoneyWin;
            UpdateMoneyHUD();
        }
        // LoseGame ends in ResetLife, which puts vidas back to 3, so this fires once per loss.
        if (vidas <= 0)
        {
            ShowInstertital();
            state = "Perdeu";
            LoseGame();
        }
        if (CounterForAds == 0)
        {
            GameManager.ShowRewardedAd(0);
            CounterForAds = 3;
        }
        Raycasting();
        if (Input.GetKeyDown(KeyCode.Space))
        {
            turnHUD(false);
        }
        // MissaoIcon shows only while all four wheels are over "Missao" ground and hides as soon
        // as any one leaves.
        if (Mission_Bool_FR && Mission_Bool_FL && Mission_Bool_RL && Mission_Bool_RR)
        {
            if (MissaoIcon.activeSelf == false)
            {
                MissaoIcon.SetActive(true);
            }
        }
        else
            if (!Mission_Bool_FR || !Mission_Bool_FL || !Mission_Bool_RL || !Mission_Bool_RR)
            {
                if (MissaoIcon.activeSelf == true)
                {
                    MissaoIcon.SetActive(false);
                }
            }

        // Each frame with all four wheels on the spot starts another isDone run by name.
        // Raycasting cancels all of them together, and so do the StopCoroutine calls inside
        // isDone. UpdateHud leaves current_objetivo alone here because a target is active.
        if (bool_RR && bool_FL && bool_FR && bool_RL)
        {
            if (Timer.activeSelf == false)
            {
                Timer.SetActive(true);
            }
            UpdateHud("Yes");
            state = "Conclusao";
            StartCoroutine("isDone", 3);
            if (Seta_Objetivo.gameObject.activeSelf == true)
            {
                Seta_Objetivo.gameObject.SetActive(false);
            }
        }
        else
        {
            // With some but not all wheels on the spot the target arrow shows again; with none, it
            // is left as it is.
            if (bool_RR || bool_FL || bool_FR || bool_RL)
            {
                if (Seta_Objetivo.gameObject.activeSelf == false)
                {
                    Seta_Objetivo.gameObject.SetActive(true);
                }
            }
        }
        if (AlvoAtivo == true)
        {
            Seta.LookAt(AlvoPrincipal.transform.position);
            // Zeroing the pitch keeps the arrow level, so it turns only around the vertical axis
            // toward the target.
            Seta.eulerAngles = new Vector3(0f, Seta.eulerAngles.y, Seta.eulerAngles.z);
        }
    }
    #region Camera
    bool cameraBaixa;
    /// <summary>
    /// Switches the follow camera between heights 4 and 7; the first call picks 4, since
    /// cameraBaixa starts false.
    /// </summary>
    public void changeCamera()
    {
        cameraBaixa = !cameraBaixa;
        if (cameraBaixa)
        {
            _cameraConfig.height = 4;
        }
        else
        {
            _cameraConfig.height = 7;

        }
    }
    #endregion
}
