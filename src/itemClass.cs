using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// A wheel of the garage store (GameManager.Wheels); MakeStore hands _event and _event2 to the two
/// buttons of its store button.
/// </summary>
[System.Serializable]
public class itemClass {
	public Sprite _sprite;
	public Button.ButtonClickedEvent _event, _event2;
	public int Cost;
}
