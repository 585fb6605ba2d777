using UnityEngine;
using System.Collections;

/// <summary>
/// A car of the garage (GameManager.Car): its price and its base speed, acceleration and brake,
/// to which the saved upgrades are added.
/// </summary>
[System.Serializable]
public class CarClass {
	public int preco;
	public int _velocidade, _aceleracao, _freio;
}
