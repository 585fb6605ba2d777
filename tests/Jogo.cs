using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, from a clean save, and drives it with the example's
/// commands; the engine and the scripts keep static state, so the tests run one at a time.
/// </summary>
public abstract class Jogo {
	protected readonly StringWriter Saida = new StringWriter();
	protected GameManager gm;
	protected FaseManager fm;

	protected Jogo () {
		System.Console.SetOut(Saida);
		PlayerPrefs.DeleteAll();
		GameManager._dinheiro = 0;
		GameManager.canRotate = false;
		GameManager.UpdateHud = false;
		FaseManager.CounterForAds = 3;
		FaseManager.onMission = false;
		FaseManager.UpdatePrimaryHud = false;
		Cenas.Registrar();
		SceneManager.LoadScene("Load");
	}

	protected void Run (params string[] comandos) {
		foreach (var c in comandos) {
			Program.Comando(c);
		}
		gm = Object.FindObjectOfType<GameManager>();
		fm = Object.FindObjectOfType<FaseManager>();
	}

	protected void Garagem () {
		Run("wait 0.4");
	}

	protected void Cidade () {
		Run("wait 0.4", "click GameManager.Jogar", "wait 0.8");
	}

	protected static void Perto (Vector3 esperado, Vector3 real, float margem = 0.001f) {
		Assert.True((esperado - real).magnitude < margem, esperado + " != " + real);
	}
}
