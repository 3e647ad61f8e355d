using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Game-wide state: the player's progress, kept in PlayerPrefs, and the game's tables. The [5,5]
/// tables are indexed [stat, tier], stats in the order atk, def, combo, agi, skill. statMode: 1
/// locked, 2 owned, 3 active, 4 buyable with money.
/// </summary>
public static class GlobalVar {
	public static GameObject cam;
	public static bool isPause = false;
	public static float soundVolume = 1.0f;
	
	public static int level, exp, money, statPoint;
	public static int[] expLevelGage = {100,200,300,400,500,600,700,800,900,1000,1100,1200,1300,1400,1500,1600,1700,1800,1900,2000,2100,2200,2300,2400,2500};
	
	public static int[,] statMode = new int[5,5];
	public static int[,] statReqPoint = {{0,1,2,4,6},{0,1,2,4,6},{0,1,2,4,6},{0,1,2,4,6},{0,1,2,4,6}};
	public static int[,] statPrice = {{0,100,300,600,1000},{0,100,300,600,1000},{0,100,300,600,1000},{0,100,300,600,1000},{0,100,300,600,1000}};
	
	public static int atkLevel, atkDamage;
	public static int[] atkDamageValue = {10,15,20,30,40};
	public static int defLevel, defPercent;
	public static int[] defPercentValue = {0,5,10,15,20};
	public static int comboLevel, maxCombo;
	public static int[] maxComboValue = {10,20,30,40,50};
	public static int agiLevel, agility;
	public static int[] agilityValue = {1,2,3,4,5};
	public static int skillLevel, skillDamage;
	public static int[] skillDamageValue = {20,30,40,60,80};
	
	public static List<string> achiveUnlock = new List<string>();
	public static bool isChangeSword = false;
	
	/// <summary>
	/// Reads the save. A key that is missing takes the new game's value: level 1, nothing earned,
	/// tier 0 of each stat active and tier 1 buyable.
	/// </summary>
	public static void loadGame(){
		level = PlayerPrefs.GetInt("level",1);
		exp = PlayerPrefs.GetInt("exp");
		money = PlayerPrefs.GetInt("money");
		statPoint = PlayerPrefs.GetInt("statPoint");
		// One digit a tier, row by row.
		string mode = PlayerPrefs.GetString("statMode","3411134111341113411134111");
		for(int i=0;i<25;i++)
			statMode[i/5,i%5] = mode[i]-'0';
		atkLevel = PlayerPrefs.GetInt("atkLevel");
		defLevel = PlayerPrefs.GetInt("defLevel");
		comboLevel = PlayerPrefs.GetInt("comboLevel");
		agiLevel = PlayerPrefs.GetInt("agiLevel");
		skillLevel = PlayerPrefs.GetInt("skillLevel");
	}
	
	public static void saveGame(){
		PlayerPrefs.SetInt("level",level);
		PlayerPrefs.SetInt("exp",exp);
		PlayerPrefs.SetInt("money",money);
		PlayerPrefs.SetInt("statPoint",statPoint);
		string mode = string.Empty;
		foreach(int m in statMode)
			mode += m;
		PlayerPrefs.SetString("statMode",mode);
		PlayerPrefs.SetInt("atkLevel",atkLevel);
		PlayerPrefs.SetInt("defLevel",defLevel);
		PlayerPrefs.SetInt("comboLevel",comboLevel);
		PlayerPrefs.SetInt("agiLevel",agiLevel);
		PlayerPrefs.SetInt("skillLevel",skillLevel);
	}
}
