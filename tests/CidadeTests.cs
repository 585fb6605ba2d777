/*
 * Drives the city scene through Run's text commands. Each test starts from Cidade(), which waits
 * for the garage, presses Jogar and waits for the city to load. The tests check the mission start
 * and its ad cadence, the three-second parking countdown, lives, coins, the city buttons, and how
 * the level sets the spots and the reward. Run looks up fm again after its commands, so fields are
 * read only after the Run that changes them.
 */
using UnityEngine;
using Xunit;

public class CidadeTests : Jogo {
	/// <summary>
	/// Reads the current main target before driving, then waits 3.1 s, just past the parking
	/// countdown, so one call completes one spot.
	/// </summary>
	void Estacionar () {
		var alvo = fm.AlvoPrincipal.position;
		Run("drive " + alvo.x + " " + alvo.z, "wait 3.1");
	}

	[Fact]
	public void Mission_StartShowsATargetAndEveryThirdStartPlaysAnAd () {
		// Starts are counted from the CounterForAds value of 3 set by the Jogo constructor. The
		// first two starts play no ad, the third does, and the counter ends back at 3.
		Cidade();
		Run("click FaseManager.StartGame", "click FaseManager.UpdateMoneyHUD");
		Assert.True(fm.AlvoPrincipal.gameObject.activeSelf);
		Assert.Contains(fm.Alvo, t => t == fm.AlvoPrincipal);
		Assert.False(fm.Missao[0].gameObject.activeSelf);
		Assert.Equal("1 / 1", fm.ObjetivoHUD.text);
		var d = fm.AlvoPrincipal.position - fm.Seta.position;
		// The arrow's yaw must face the target: atan2 of the x and z offsets, in degrees, shifted
		// into 0–360. An offset of (1, 0, -1) gives 135. The comparison is to two decimal places.
		Assert.Equal((System.Math.Atan2(d.x, d.z) * 180 / System.Math.PI + 360) % 360, fm.Seta.eulerAngles.y, 2);
		// Clears the captured console so the ad checks see only what the later starts print.
		Saida.GetStringBuilder().Clear();
		Run("click FaseManager.StartGame");
		Assert.DoesNotContain("Show: defaultZone", Saida.ToString());
		Run("click FaseManager.StartGame");
		Assert.Contains("Show: defaultZone", Saida.ToString());
		Assert.Equal(3, FaseManager.CounterForAds);
	}

	[Fact]
	public void Parking_ThreeSecondsOnTheSpotWinsTheLevel () {
		// Authenticates the local user first; the test then expects the new level, 2, on the
		// mission leaderboard.
		Social.localUser.Authenticate(ok => { });
		Cidade();
		Run("click FaseManager.StartGame");
		var alvo = fm.AlvoPrincipal;
		Run("drive " + alvo.position.x + " " + alvo.position.z);
		Assert.True(fm.Timer.activeSelf);
		// 2.9 s on the spot does not win and 3.1 s does, which brackets the three-second
		// countdown.
		Run("wait 2.9");
		Assert.False(fm.ConclusaoScreen.activeSelf);
		Run("wait 0.2");
		Assert.True(fm.ConclusaoScreen.activeSelf);
		Assert.False(alvo.gameObject.activeSelf);
		Assert.DoesNotContain(fm.Alvo, t => t == alvo);
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
		// 10000 start bonus plus 100 for level 1, as the reward is 100 per level.
		Assert.Equal(10100, PlayerPrefs.GetInt("_dinheiro"));
		Assert.Equal(2, Social.scores[GoogleScript.Leaderboard_Missao]);
	}

	[Fact]
	public void Parking_LeavingTheSpotBefore3SecondsCancels () {
		Cidade();
		Run("click FaseManager.StartGame");
		var alvo = fm.AlvoPrincipal.position;
		// Leaves the spot after 2 s. The later wait makes 4 s in all, yet nothing is won, so
		// leaving resets the countdown rather than pausing it.
		Run("drive " + alvo.x + " " + alvo.z, "wait 2", "drive 0 0");
		Assert.False(fm.Timer.activeSelf);
		Run("wait 2");
		Assert.False(fm.ConclusaoScreen.activeSelf);
		Assert.Equal(1, fm.current_objetivo);
	}

	[Fact]
	public void MissionMarker_IconOnlyWhileAllFourWheelsAreOnIt () {
		Cidade();
		var marcador = fm.Missao[0].position;
		Run("drive " + marcador.x + " " + marcador.z);
		Assert.True(fm.MissaoIcon.activeSelf);
		Run("drive " + marcador.x + " " + (marcador.z + 3));
		Assert.False(fm.MissaoIcon.activeSelf);
	}

	[Fact]
	public void Lives_CrashesCostLivesOnlyOnAMissionAndTheLastOneLoses () {
		Cidade();
		// Not on a mission yet, so this hit costs no life.
		Run("click FaseManager.isHit");
		Assert.Equal(3, fm.vidas);
		Run("click FaseManager.StartGame", "click FaseManager.isHit", "click FaseManager.isHit");
		Assert.Equal(1, fm.vidas);
		var alvo = fm.AlvoPrincipal;
		var anuncios = AdmobVNTIS_Interstitial.shown;
		// The last life shows one interstitial, hides the target, opens the lose screen and puts
		// lives back to 3.
		Run("click FaseManager.isHit");
		Assert.Equal(anuncios + 1, AdmobVNTIS_Interstitial.shown);
		Assert.False(alvo.gameObject.activeSelf);
		Assert.True(fm.PerdeuScreen.activeSelf);
		Assert.Equal(3, fm.vidas);
	}

	[Fact]
	public void Lives_LosingOnTheSpotCancelsItsCountdown () {
		Cidade();
		Run("click FaseManager.StartGame");
		var alvo = fm.AlvoPrincipal.position;
		// Losing while parked means the 3.1 s wait counts no spot: fm.Alvo still holds two targets
		// and one spot remains.
		Run("drive " + alvo.x + " " + alvo.z, "click FaseManager.isHit", "click FaseManager.isHit", "click FaseManager.isHit", "wait 3.1");
		Assert.Equal(2, fm.Alvo.Count);
		Assert.Equal(1, fm.current_objetivo);
	}

	[Fact]
	public void Coins_PayOnceAndComeBack () {
		Cidade();
		// Coin 1 pays 50 (10000 to 10050), hides itself and is shown again within 10 s.
		Run("coin 1", "wait 0.1");
		Assert.Equal(10050, fm._dinheiro);
		Assert.Equal("10050", fm.inGameMoney.text);
		Assert.False(fm.Coins[1].activeSelf);
		Run("wait 10");
		Assert.True(fm.Coins[1].activeSelf);
	}

	[Fact]
	public void CityButtons_CameraHudAndBackToTheGarage () {
		Cidade();
		Run("click FaseManager.changeCamera");
		Assert.Equal(4, fm._cameraConfig.height);
		Run("click FaseManager.changeCamera");
		Assert.Equal(7, fm._cameraConfig.height);
		Run("click FaseManager.turnHudVisible false");
		Assert.False(fm.HUD[0].activeSelf);
		Run("click FaseManager.turnHudVisible true", "key Space");
		Assert.False(fm.HUD[1].activeSelf);
		Run("click FaseManager.goGarage");
		Assert.True(fm.Garage.activeSelf);
		Run("wait 0.8");
		Assert.Equal("Try", Application.loadedLevelName);
	}

	/// <summary>
	/// Levels 1–4 have one spot, 5–10 two and 11 three, and the reward is 100 per level, so level
	/// 10 gives 2 spots and 1000.
	/// </summary>
	[Theory]
	[InlineData(4, 1, 400)]
	[InlineData(5, 2, 500)]
	[InlineData(10, 2, 1000)]
	[InlineData(11, 3, 1100)]
	public void Rule_SpotsAndRewardByLevel (int nivel, int vagas, int recompensa) {
		PlayerPrefs.SetInt("CurrentLevel", nivel);
		Cidade();
		Assert.Equal(vagas, fm.current_objetivo);
		Assert.Equal(vagas.ToString(), fm.Objetivo_Estacionar.text);
		Assert.Equal(recompensa.ToString(), fm.Objetivo_Recompensa.text);
	}

	[Fact]
	public void Rule_TheCountIsNotRefilledWhileATargetIsActiveAndTheLastSpotWins () {
		// Level 5 needs two spots. The first parking drops the count to 1, removes that target and
		// picks a new main one; the second wins, giving level 6 and 10000 + 500.
		PlayerPrefs.SetInt("CurrentLevel", 5);
		Cidade();
		Run("click FaseManager.StartGame");
		var primeiro = fm.AlvoPrincipal;
		Estacionar();
		Assert.Equal(1, fm.current_objetivo);
		Assert.False(fm.ConclusaoScreen.activeSelf);
		Assert.DoesNotContain(fm.Alvo, t => t == primeiro);
		Assert.NotSame(primeiro, fm.AlvoPrincipal);
		Estacionar();
		Assert.True(fm.ConclusaoScreen.activeSelf);
		Assert.Equal(6, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Equal(10500, PlayerPrefs.GetInt("_dinheiro"));
	}

	[Fact]
	public void Rule_EachMissionStartsWithAFullCountAndUsedTargetsComeBack () {
		// Losing after one spot and starting again restores the full count of 2. Level 6, reached
		// next, also needs 2.
		PlayerPrefs.SetInt("CurrentLevel", 5);
		Cidade();
		Run("click FaseManager.StartGame");
		Estacionar();
		Run("click FaseManager.isHit", "click FaseManager.isHit", "click FaseManager.isHit", "click FaseManager.StartGame");
		Assert.Equal(2, fm.current_objetivo);
		Estacionar();
		Estacionar();
		Assert.Equal(6, PlayerPrefs.GetInt("CurrentLevel"));
		Run("click FaseManager.StartGame");
		Assert.Equal(2, fm.current_objetivo);
	}
}
