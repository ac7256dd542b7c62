/*
 * Stores gold in PlayerPrefs under Gold; an absent key reads 0, and RemoveGold subtracts without a
 * floor.
 */
using UnityEngine;

public static class AchievementsManager {

	public static int CurrentGold {
		get { return PlayerPrefs.GetInt ("Gold"); }
	}

	public static void AddGold(int gold){
		PlayerPrefs.SetInt ("Gold", CurrentGold + gold);
	}

	public static void RemoveGold(int gold){
		AddGold(-gold);
	}
}
