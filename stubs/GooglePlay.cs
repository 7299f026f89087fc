// Stand-in for the Play Games leaderboard, a sign-in service: no player is ever signed in.
using UnityEngine;

public static class GooglePlay {
	public static void ShowLeaderboar() {
		Debug.Log("Leaderboard: no player is signed in");
	}
}
