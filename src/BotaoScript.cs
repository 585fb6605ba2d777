using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Sits on the store-button prefab; MakeStore fills its image and its two buttons for each wheel.
/// </summary>
public class BotaoScript : MonoBehaviour {
	public Image _Sprite;
	public Button _Button, _Button2;
}
