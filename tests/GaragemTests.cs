/*
 * Boots the game and checks the garage: the saved choice and the one-time money bonus, car
 * browsing with stats and wheel positions, buying cars and wheels, boost upgrades, paint and
 * suspension, the move to the city, rewarded ads, the garage camera and the debug keys. Garagem()
 * waits 0.4 s, past the switch from "Load" to "Try" at about 0.3 s, so each test begins in the
 * garage with 10000. Prices are checked at their edges: an equal balance buys, while a smaller one
 * shows SemDinheiroText and saves nothing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GaragemTests : Jogo {
	[Fact]
	public void Boot_InitialisesAdsThenLoadsTheGarageAfter03Seconds () {
		// No Run yet: the Jogo constructor has loaded "Load", and the ads start-up is read from
		// the captured console.
		Assert.Contains("Advertisement.Initialize", Saida.ToString());
		// Still "Load" at 0.28 s and "Try" at 0.32 s, bracketing a delay of about 0.3 s.
		Run("wait 0.28");
		Assert.Equal("Load", Application.loadedLevelName);
		Run("wait 0.04");
		Assert.Equal("Try", Application.loadedLevelName);
	}

	[Fact]
	public void Garage_OpensWithTheSavedStateAndPaysTheBonusOnce () {
		// Car and wheel 0 count as bought, and the saved chassis 1 and wheel 1 as well. The store
		// panel's child 0, which a purchase hides, stays only on the third button, the wheel not
		// owned.
		PlayerPrefs.SetInt("CurrentChassis", 1);
		PlayerPrefs.SetInt("CurrentWheel", 1);
		PlayerPrefs.SetFloat("CurrentColor", 0.5f);
		Garagem();
		Assert.Equal(10000, GameManager._dinheiro);
		Assert.Equal("10000", gm.Dinheiro.text);
		Assert.Equal(new[] { 1, 1, 0 }, gm.CarrosComprados);
		Assert.Equal(new[] { 1, 1, 0 }, gm.RodasCompradas);
		var loja = gm.Parentes[0];
		Assert.Equal(new[] { false, false, true }, loja.Select(b => b.GetChild(0).gameObject.activeSelf));
		Assert.Equal(new[] { false, true, false }, gm.Chassis.Select(c => c.gameObject.activeSelf));
		Assert.True(gm.RodasAtras_L.transform.FindChild("Roda _ L 1").gameObject.activeSelf);
		Assert.Equal(0.5f, gm.Try.value);
		Assert.Equal(gm.PrimaryColor.Evaluate(0.5f), gm.Teste.GetColor("_Color"));
		Assert.False(AdmobVNTIS.bannerShown);
		// Reloading the garage leaves the balance at 10000, so the bonus is paid once.
		Run("click GameManager.loadScene Try", "wait 0.1");
		Assert.Equal(10000, GameManager._dinheiro);
	}

	[Fact]
	public void Cars_BrowseWrapsBothWaysWithStatsAndWheelsAtTheirMarkers () {
		Garagem();
		// Right from car 0 visits 1 and 2, then wraps to 0. Each time exactly one chassis shows,
		// speed, torque and brake come from that Car entry, and the wheels sit on that car's
		// markers.
		foreach (var i in new[] { 1, 2, 0 }) {
			Run("click GameManager.ChangeCar Right");
			Assert.Equal(i, gm.CurrentChassis);
			Assert.Equal(1, gm.Chassis.Count(c => c.gameObject.activeSelf));
			Assert.Equal(gm.Car[i]._velocidade, gm._Velocidade.value);
			Assert.Equal(gm.Car[i]._aceleracao, gm.RccAcess.engineTorque);
			Assert.Equal(gm.Car[i]._freio, gm.RccAcess.brake);
			Perto(gm.Locais_Frente_R[i].transform.position, gm.RccAcess.FrontRightWheelTransform.position);
			Perto(gm.Locais_Atras_L[i].transform.position, gm.RccAcess.RearLeftWheelTransform.position);
		}
		// Left from 0 wraps to 2, and the arrow keys move the same way as the buttons.
		Run("click GameManager.ChangeCar Left");
		Assert.Equal(2, gm.CurrentChassis);
		Run("key RightArrow");
		Assert.Equal(0, gm.CurrentChassis);
		// Car 2 is not owned, so verifyCar shows the buy layout with its price, 15000.
		Run("key LeftArrow", "click GameManager.verifyCar x");
		Assert.True(gm.ShowObject[0].activeSelf);
		Assert.False(gm.HideObject[0].activeSelf);
		Assert.Equal("15000", gm.PriceCar.text);
		// "GameManager" forces the owned layout, even for a car not owned.
		Run("click GameManager.verifyCar GameManager");
		Assert.False(gm.ShowObject[0].activeSelf);
		Assert.True(gm.HideObject[0].activeSelf);
	}

	[Fact]
	public void Cars_BuyingNeedsThePriceAndAnEqualBalanceIsEnough () {
		Garagem();
		Run("click GameManager.ChangeCar Left", "click GameManager.BuyCar");
		Assert.True(gm.SemDinheiroText.activeSelf);
		Assert.Equal(0, gm.CarrosComprados[2]);
		GameManager._dinheiro = 15000;
		Run("click GameManager.BuyCar");
		Assert.Equal(0, GameManager._dinheiro);
		Assert.Equal(0, PlayerPrefs.GetInt("_dinheiro"));
		Assert.Equal(1, PlayerPrefs.GetInt("CarrosComprados2"));
		Assert.True(gm.HideObject[0].activeSelf);
		Assert.False(gm.ShowObject[0].activeSelf);
	}

	[Fact]
	public void Wheels_StoreButtonsPreviewAndBuyWithAnInterstitialEitherWay () {
		Garagem();
		var botao = gm.Parentes[0].GetChild(2);
		var anuncios = AdmobVNTIS_Interstitial.shown;
		// The first button previews wheel 2 with its price, 3000; the second closes the buy panel.
		botao.GetComponent<BotaoScript>()._Button.onClick.Invoke();
		Assert.Equal(2, gm.CurrentWheel);
		Assert.True(gm.BuyButton.activeSelf);
		Assert.Equal("3000", gm.MoneyText.text);
		Assert.Equal("3000", gm.ConfirmaText_Item.text);
		Assert.True(gm.RodasFrente_R.transform.FindChild("Roda R 2").gameObject.activeSelf);
		botao.GetComponent<BotaoScript>()._Button2.onClick.Invoke();
		Assert.False(gm.MoneyBG.activeSelf);
		Assert.False(gm.BuyButton.activeSelf);
		GameManager._dinheiro = 2999;
		Run("click GameManager.Buyitem");
		Assert.True(gm.SemDinheiroText.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("BuyWheel2"));
		GameManager._dinheiro = 3000;
		// BuyItem "02+" selects wheel 2 again before Buyitem pays. Two interstitials are expected
		// over the refused and the paid attempt.
		Run("click GameManager.BuyItem 02+", "click GameManager.Buyitem");
		Assert.Equal(0, PlayerPrefs.GetInt("_dinheiro"));
		Assert.Equal(1, PlayerPrefs.GetInt("BuyWheel2"));
		Assert.False(botao.GetChild(0).gameObject.activeSelf);
		Assert.False(gm.BuyButton.activeSelf);
		Assert.Equal(anuncios + 2, AdmobVNTIS_Interstitial.shown);
	}

	[Fact]
	public void Upgrades_PricedByTheBoostsFirstDigitAndSavedPerCar () {
		Garagem();
		// With no boost the speed upgrade costs 500. Buying it saves 10 for car 0 and raises the
		// slider by 10, after which the price is 1000.
		Run("click GameManager.SetBoostType Velocidade");
		Assert.Equal("500", gm.money_Upgrade.text);
		Run("click GameManager.increaseBoost");
		Assert.Equal(9500, PlayerPrefs.GetInt("_dinheiro"));
		Assert.Equal(10, PlayerPrefs.GetInt("Velocidade0"));
		Assert.Equal(gm.Car[0]._velocidade + 10, gm._Velocidade.value);
		Run("click GameManager.SetBoostType Velocidade");
		Assert.Equal("1000", gm.money_Upgrade.text);
		// Boosts are kept per car: car 1 shows its base speed, and a brake upgrade on it saves 100
		// under Freio1.
		Run("click GameManager.ChangeCar Right");
		Assert.Equal(gm.Car[1]._velocidade, gm.RccAcess.maxspeed);
		Run("click GameManager.SetBoostType Freio", "click GameManager.increaseBoost");
		Assert.Equal(100, PlayerPrefs.GetInt("Freio1"));
		// A saved acceleration boost of 500 shows TerminouText once car 1 is reselected and that
		// boost chosen.
		PlayerPrefs.SetInt("Aceleracao1", 500);
		Run("click GameManager.ChangeCar Right", "click GameManager.ChangeCar Left", "click GameManager.SetBoostType Aceleracao");
		Assert.True(gm.TerminouText.activeSelf);
		// With no money the upgrade is refused and Velocidade1 stays 0.
		GameManager._dinheiro = 0;
		Run("click GameManager.SetBoostType Velocidade", "click GameManager.increaseBoost");
		Assert.True(gm.SemDinheiroText.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Velocidade1"));
	}

	[Fact]
	public void Paint_ColourMatteAndSuspensionFollowTheControlsUntilStopped () {
		Garagem();
		gm.Try.value = 0.5f;
		gm.Fosco.value = 0.3f;
		gm.ScrollSuspensao.value = 0.4f;
		// Mode 0 applies the colour, specular and reflection colours, leaves FoscoLevel at 0 equal
		// to the secondary colour, and saves the matte and suspension values.
		Run("click GameManager.ReturnColor 0");
		Assert.Equal(gm.PrimaryColor.Evaluate(0.5f), gm.Teste.GetColor("_Color"));
		Assert.Equal(gm.SecondaryColor.Evaluate(0.5f), gm.Teste.GetColor("_SpecColor"));
		Assert.Equal(gm.SecondaryColor.Evaluate(0.5f), gm.FoscoLevel.Evaluate(0));
		Assert.Equal(gm.FoscoLevel.Evaluate(0.3f), gm.Teste.GetColor("_ReflectColor"));
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("CurrentFosco"));
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("valueSuspensao"));
		// Mode 1 makes the suspension follow the scroll, seen within 0.02 s.
		Run("click GameManager.ReturnColor 1");
		gm.ScrollSuspensao.value = 0.1f;
		Run("wait 0.02");
		Assert.Equal(0.1f, gm._collider_Frente_L.GetComponent<WheelCollider>().suspensionDistance);
		// Mode 999 stops both updates: the suspension stays 0.1 and the colour stays at 0.5.
		Run("click GameManager.ReturnColor 999");
		gm.ScrollSuspensao.value = 0.2f;
		gm.Try.value = 0.9f;
		Run("wait 0.1");
		Assert.Equal(0.1f, gm._collider_Atras_R.GetComponent<WheelCollider>().suspensionDistance);
		Assert.Equal(gm.PrimaryColor.Evaluate(0.5f), gm.Teste.GetColor("_Color"));
	}

	[Fact]
	public void Play_SavesTheChoiceAndTheCityBuildsTheSameCar () {
		Garagem();
		// Car 1, wheel 1 and colour 0.7 are what Jogar must save.
		Run("click GameManager.ChangeCar Right", "click GameManager.BuyItem 01+");
		gm.Try.value = 0.7f;
		Run("click GameManager.Jogar");
		Assert.True(gm.EndLoad.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentChassis"));
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentWheel"));
		Assert.Equal(0.7f, PlayerPrefs.GetFloat("CurrentColor"));
		// The load passes through "Try" and reaches "Cidade" between 0.6 and 0.8 s. There the same
		// chassis and wheel are built, the brake is 1800 above the base, and the banner shows.
		Run("wait 0.6");
		Assert.Equal("Try", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal("Cidade", Application.loadedLevelName);
		Assert.True(gm.Chassis[1].gameObject.activeSelf);
		Assert.True(gm.RodasFrente_L.transform.FindChild("Roda _ L 1").gameObject.activeSelf);
		Assert.Equal(gm.Car[1]._freio + 1800, gm.RccAcess.brake);
		Assert.True(AdmobVNTIS.bannerShown);
	}

	[Fact]
	public void RewardedAd_OnlyZone1Pays () {
		Garagem();
		// Zone 0 pays nothing; zone 1 pays 500 and saves it.
		Run("click GameManager.setAd 0");
		Assert.Equal(10000, GameManager._dinheiro);
		Run("click GameManager.setAd 1");
		Assert.Equal(10500, PlayerPrefs.GetInt("_dinheiro"));
		Assert.Equal("10500", gm.Dinheiro.text);
	}

	[Fact]
	public void GarageCamera_GoesForwardThenBackAndThePitstopStopsInItsBand () {
		Garagem();
		// Forward takes over a second: actives[0] is still off at 1 s and on at 2 s, with the view
		// near posX2.
		Run("click GameManager.GoAway Forward", "wait 1");
		Assert.False(gm.actives[0].activeSelf);
		Run("wait 1");
		Perto(gm.posX2, gm.lookTo[0].position, 0.1f);
		Assert.True(gm.actives[0].activeSelf);
		Assert.True(gm.Arrays[0].activeSelf);
		Assert.False(gm.Arrays[1].activeSelf);
		// Back ends near posX1 after 4 s, with the pitstop between 21.5 and 22.5 degrees, and it
		// does not move after that.
		Run("click GameManager.GoAway Back", "wait 4");
		Perto(gm.posX1, gm.lookTo[0].position, 0.1f);
		Assert.False(gm.actives[0].activeSelf);
		Assert.True(gm.Arrays[1].activeSelf);
		var y = gm.Pitstop.eulerAngles.y;
		Assert.InRange(y, 21.5f, 22.5f);
		Run("wait 1");
		Assert.Equal(y, gm.Pitstop.eulerAngles.y);
	}

	[Fact]
	public void GarageKeys_SoundAndPointer () {
		Garagem();
		// P sets the balance to 109999, X saves the matte value, K turns the pitstop into 0.1–22
		// degrees, and U sets isFirstGame to 0.
		Run("key P");
		Assert.Equal(109999, GameManager._dinheiro);
		gm.Fosco.value = 0.6f;
		Run("key X");
		Assert.Equal(0.6f, PlayerPrefs.GetFloat("CurrentFosco"));
		Run("key K");
		Assert.InRange(gm.Pitstop.eulerAngles.y, 0.1f, 22);
		Run("key U");
		Assert.Equal(0, PlayerPrefs.GetInt("isFirstGame"));
		Run("click GameManager.PlaySound 0");
		Assert.Contains("PlayOneShot: Clique", Saida.ToString());
		// The pointer at 0, 0 allows rotation; at 10, 0 it does not.
		Run("mouse 0 0");
		Assert.True(GameManager.canRotate);
		Run("mouse 10 0");
		Assert.False(GameManager.canRotate);
	}
}
