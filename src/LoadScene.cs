/*
 * Initializes Unity Ads where supported, then a coroutine started by name in Start waits 0.3
 * seconds and loads the "Try" scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadScene : MonoBehaviour {
  void Awake(){
                if (Advertisement.isSupported) {
                Advertisement.allowPrecache = true;
                Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
                }

  }
	void Start () {
		StartCoroutine ("StartGame");
	}

	// Update is called once per frame
	void Update () {
	}



	IEnumerator StartGame(){
		yield return new WaitForSeconds (0.3f);
	Application.LoadLevel ("Try");
}
}
