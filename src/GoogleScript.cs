using UnityEngine;
using System.Collections;

/// <summary>
/// Leaderboard helper: reports a score to a leaderboard through Social.
/// </summary>
public class GoogleScript : MonoBehaviour {
	public const string Leaderboard_Missao = "YOUR_LEADERBOARD_MISSAO_ID";

	public static void SetScore (long score, string leaderboard) {
		Social.ReportScore(score, leaderboard, (bool success) => {
			Debug.Log("SetScore " + leaderboard + " " + score + ": " + success);
		});
	}
}
