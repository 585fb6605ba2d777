using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the Unity player's part: registers the scenes, loads "Load", then reads commands from
/// standard input, one a line, and steps the frames at a fixed step.
/// </summary>
public static class Program {
	public const float Passo = 0.02f;

	public static void Main () {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Cenas.Registrar();
		SceneManager.LoadScene("Load");
		string linha;
		while ((linha = Console.ReadLine()) != null) {
			Comando(linha);
		}
	}

	/// <summary>
	/// Runs one command; every command but wait and show is followed by one frame. An unknown
	/// command or a bad argument is reported.
	/// </summary>
	public static void Comando (string linha) {
		var p = linha.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (p.Length == 0 ? "" : p[0]) {
			case "":
				return;
			case "wait":
				for (var n = Math.Round(Numero(p[1]) / Passo); n > 0; n--) {
					SceneManager.Step(Passo);
				}
				return;
			case "show":
				Mostrar();
				return;
			case "click":
				Clicar(p[1], p.Length > 2 ? p[2] : null);
				break;
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), p[1]));
				break;
			case "mouse":
				Input.mousePosition = new Vector3(Numero(p[1]), Numero(p[2]), 0);
				break;
			case "drive":
				var carro = Object.FindObjectOfType<RCCCarControllerV2>().transform;
				carro.position = new Vector3(Numero(p[1]), carro.position.y, Numero(p[2]));
				break;
			case "coin":
				Object.FindObjectOfType<FaseManager>().Coins[int.Parse(p[1])].SetActive(false);
				FaseManager.UpdatePrimaryHud = true;
				break;
			default:
				throw new ArgumentException("unknown command");
			}
			SceneManager.Step(Passo);
		} catch (Exception e) {
			Console.WriteLine("? " + linha + ": " + (e.InnerException ?? e).Message);
		}
	}

	static float Numero (string texto) {
		return float.Parse(texto, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Presses a button: calls that public method of the loaded scene's behaviour of that type,
	/// with the argument converted to the parameter's type.
	/// </summary>
	static void Clicar (string alvo, string argumento) {
		var nomes = alvo.Split('.');
		var tipo = typeof(GameManager).Assembly.GetType(nomes[0], true);
		var metodo = tipo.GetMethod(nomes[nomes.Length - 1]);
		if (metodo == null) throw new MissingMethodException(alvo);
		var parametros = metodo.GetParameters();
		metodo.Invoke(Object.FindObjectOfType(tipo), parametros.Length == 0 ? null : new[] { Convert.ChangeType(argumento, parametros[0].ParameterType, CultureInfo.InvariantCulture) });
	}

	static void Mostrar () {
		var fm = Object.FindObjectOfType<FaseManager>();
		var carro = Object.FindObjectOfType<RCCCarControllerV2>();
		Console.WriteLine("scene " + Application.loadedLevelName + ", money " + (fm ? fm._dinheiro : GameManager._dinheiro));
		if (carro) Console.WriteLine("car at " + carro.transform.position);
		if (fm && fm.AlvoAtivo) Console.WriteLine("target " + fm.AlvoPrincipal.name + " at " + fm.AlvoPrincipal.position);
		if (Cenas.Tela) Mostrar(Cenas.Tela, "  ");
	}

	static void Mostrar (Transform pai, string recuo) {
		foreach (Transform t in pai) {
			if (!t.gameObject.activeSelf) continue;
			Text texto = t.GetComponent<Text>();
			Slider slider = t.GetComponent<Slider>();
			Scrollbar barra = t.GetComponent<Scrollbar>();
			Console.WriteLine(recuo + t.name + (texto ? ": " + texto.text : slider ? ": " + slider.value : barra ? ": " + barra.value : ""));
			Mostrar(t, recuo + "  ");
		}
	}
}
