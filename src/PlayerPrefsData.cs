/*
 * Holds the player's saved progress and settings in memory and mirrors them to PlayerPrefs as
 * strings, reached through the lazily created Instance. Each list is stored as comma-joined
 * integers under its own key, and playerdata packs the two rock levels, the game level and the
 * ship slots into one string. Init must run before anything is read: it seeds defaults through
 * ReInitialize when playerdata is missing, then parses every key back. Only Save and the diamond
 * setter call PlayerPrefs.Save, so ShipSave and the list savers persist once a later Save flushes.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
[System.Serializable]
public class PlayerPrefsData{
	[SerializeField] private int _rockspeedlevel;
	[SerializeField] private int _rockvolumelevel;
	[SerializeField] private int _gamelevel;
	private float _enemyCount;
	private float _enemyBossCount;
	private float _propCount;
	[SerializeField] private float _musicValue;
	[SerializeField] private float _soundValue;
	[SerializeField] private int _language;
	[SerializeField] private int _newerLead;
	/// <summary>
	/// Kept as a string and parsed on every read of CurrentDiamond.
	/// </summary>
	[SerializeField] private string _diamond="0";


	[SerializeField] public List<int> CurrentShips = new List<int>();
	public List<int> CurrentPropertys = new List<int>();
	public List<int> PropertyCounts = new List<int>();
	public List<int> GameLevelPlayCount = new List<int>();
	public List<int> achieve = new List<int>();
	public PlayerPrefsData(){

	}

	private static PlayerPrefsData instance = null;
	
	public int CurrentRockSpeedLevel {
		get {
			return _rockspeedlevel;
		}
		set {
			_rockspeedlevel = value;
			ShipSave();
		}
	}
	
	public int CurrentRockVolumeLevel {
		get {
			return _rockvolumelevel;
		}
		set {
			_rockvolumelevel = value;
			ShipSave ();
		}
	}	
	
	public float CurrentDiamond {
		get {
			return float.Parse(_diamond);
		}
		set {
			// Values above 100000000 are dropped silently and the old amount stays.
			if (value > 100000000) {
				return;
			}

			_diamond = value.ToString();
			PlayerPrefs.SetString("diamond",_diamond);
			PlayerPrefs.Save();
		}
	}

	public int CurrentGameLevel {
		get {
			return _gamelevel;
		}
		set {
			_gamelevel = value;
			ShipSave ();
		}
	}


	public  void ShipSave(){
		// Example: levels 0,0,1 with ships 0,-1 give "0,0,1,0,-1"; Init reads the first three
		// fields as levels and the rest as ships.
		string ships = _rockspeedlevel + "," + _rockvolumelevel + "," + _gamelevel;
		for (int i=0;i<CurrentShips.Count;i++) {
				ships = ships + "," + CurrentShips [i];
		}
		PlayerPrefs.SetString("playerdata",ships);
	}

	public  void PropertysSave(){
		string propertys = string.Empty;
		for (int i=0; i<CurrentPropertys.Count; i++) {
			propertys = propertys + "," +CurrentPropertys[i];
		}
		// The loop leaves a leading comma that Substring(1) strips, so [0,0] becomes ",0,0" and
		// then "0,0". An empty list gives an empty string, on which Substring(1) throws
		// ArgumentOutOfRangeException, so each saved list needs at least one entry.
		PlayerPrefs.SetString ("propertydata", propertys.Substring (1));
	}

	public  void PropertyCountSave(){
		string propcounts = string.Empty;
		for (int i=0; i<PropertyCounts.Count; i++) {
			propcounts = propcounts + "," + PropertyCounts[i];
		}
		PlayerPrefs.SetString ("propcountdata", propcounts.Substring (1));
	}

	public void GamelevelPlayCountSave(){
		string gamelevelscounts = string.Empty;
		for (int i=0; i<GameLevelPlayCount.Count; i++) {
			gamelevelscounts = gamelevelscounts + "," + GameLevelPlayCount[i];
		}
		PlayerPrefs.SetString ("gameLevelplayCountdata", gamelevelscounts.Substring (1));
	}
	
	
	public float EnemyCount{
		get{
			return _enemyCount;
		}
		set{
			_enemyCount = value;
			Save();
		}
	}
	
	public float EnemyBossCount{
		get{
			return _enemyBossCount;
		}
		set{
			_enemyBossCount= value;
			Save();
		}
	}
	
	public float PropCount{
		get{
			return _propCount;
		}
		set{
			_propCount= value;
			Save();
		}
	}

	public float musicValue{
		get{
			return _musicValue;
		}
		set{
			_musicValue= value;
			Save();
		}	
	}

	public float soundValue{
		get{
			return _soundValue;
		}
		set{
			_soundValue= value;
			Save();
		}	
	}
	
	public int language{
		get{
			return _language;
		}
		set{
			_language= value;
			Save();
		}	
	}

	public int newerLead{
		get{
			return _newerLead;
		}
		set{
			_newerLead= value;
			Save();
		}	
	}

	public void Init () {
		if (!PlayerPrefs.HasKey("playerdata"))
		{
			// ReInitialize writes every key, so on a first run the parsing below finds data.
			ReInitialize();	
		}	
			
		string data = PlayerPrefs.GetString("playerdata");
		string[] playerValues = data.Split(',');
		_rockspeedlevel = int.Parse(playerValues[0]);
		_rockvolumelevel = int.Parse(playerValues[1]);
		_gamelevel = int.Parse(playerValues[2]);
		CurrentShips.Clear();
		for(int i=3;i<playerValues.Length;i++)
		{
			CurrentShips.Add(int.Parse(playerValues[i]));
		} 


		// Each list key is split and parsed with int.Parse, so a malformed entry throws and stops
		// the rest of Init.
		string propertydatastr = PlayerPrefs.GetString("propertydata");
		string[] propertyValues = propertydatastr.Split(',');
		CurrentPropertys.Clear();
		for(int j=0;j<propertyValues.Length;j++)
		{
			CurrentPropertys.Add(int.Parse(propertyValues[j]));
		} 

		propertydatastr = PlayerPrefs.GetString ("propcountdata");
		string[] propCountValues = propertydatastr.Split(',');
		PropertyCounts.Clear ();
		for (int k=0; k<propCountValues.Length; k++) {
			PropertyCounts.Add(int.Parse(propCountValues[k]));
		}

		propertydatastr = PlayerPrefs.GetString ("gameLevelplayCountdata");
		string[] playCountValues = propertydatastr.Split(',');
		GameLevelPlayCount.Clear ();
		for (int k=0; k<playCountValues.Length; k++) {
			GameLevelPlayCount.Add(int.Parse(playCountValues[k]));
		}

		//成就数据
		propertydatastr = PlayerPrefs.GetString ("achievedata");
		string[] achieveValues = propertydatastr.Split(',');
		achieve.Clear ();
		for (int k=0; k<achieveValues.Length; k++) {
			achieve.Add(int.Parse(achieveValues[k]));
		}


		_diamond = PlayerPrefs.GetString("diamond");
		// Scalars are stored as text by Save and parsed back here, using the current culture on
		// both sides.
		_musicValue = float.Parse(PlayerPrefs.GetString ("music"));
		_soundValue = float.Parse(PlayerPrefs.GetString ("sound"));
		_language = int.Parse(PlayerPrefs.GetString ("language"));
		_newerLead = int.Parse(PlayerPrefs.GetString ("newerLead"));

		_propCount = float.Parse(PlayerPrefs.GetString("propertycount"));
		_enemyCount = float.Parse(PlayerPrefs.GetString("enemycount"));
		_enemyBossCount = float.Parse(PlayerPrefs.GetString("enemybosscount"));	
	}

	public void ReInitialize () {
		// Wipes every PlayerPrefs key of the game, not only those of this class, before writing
		// defaults.
		DeleteAllKey();
		_rockspeedlevel = 0;
		_rockvolumelevel = 0;
		_gamelevel = 1;

		CurrentShips.Clear();
		// Six ship slots, all -1 except slot 0, which holds 0.
		for(int i=0;i<6;i++)
		{
			CurrentShips.Add(-1);
		} 
		CurrentShips[0] = 0;

		CurrentPropertys.Clear ();
		// Fixed default sizes: 4 properties at 0, 4 property counts at 1, 30 level play counts and
		// 15 achievements at 0; Init later restores whatever length was saved.
		for (int i=0; i<4; i++) {
			CurrentPropertys.Add (0);
		}
		PropertyCounts.Clear ();
		for (int i=0; i<4; i++) {
			PropertyCounts.Add (1);
		}
		GameLevelPlayCount.Clear ();
		for (int i=0; i<30; i++) {
			GameLevelPlayCount.Add (0);
		}

		achieve.Clear ();
		for (int i=0; i<15; i++) {
			achieve.Add (0);
		}


		_enemyCount =0;
		_enemyBossCount =0;
		_propCount = 0;
		_musicValue= 0.5f;
		_soundValue= 0.5f;
		_language= 0;
		_newerLead = 0;
		// A fresh profile starts with 800 diamonds and with music and sound at 0.5.
		_diamond="800";

		SaveAll();
	}

	void DeleteAllKey (){
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Writes all scalar settings together, then flushes PlayerPrefs to disk.
	/// </summary>
	private void Save () {

		PlayerPrefs.SetString("diamond",_diamond.ToString());
		PlayerPrefs.SetString("music",_musicValue.ToString());
		PlayerPrefs.SetString("sound",_soundValue.ToString());
		PlayerPrefs.SetString("language",_language.ToString());
		PlayerPrefs.SetString("newerLead",_newerLead.ToString());

		PlayerPrefs.SetString("propertycount",_propCount.ToString());
		PlayerPrefs.SetString("enemycount",_enemyCount.ToString());
		PlayerPrefs.SetString("enemybosscount",_enemyBossCount.ToString());
		PlayerPrefs.Save();
	}

	public void SaveAll () {
		ShipSave ();
		PropertysSave ();
		PropertyCountSave ();
		GamelevelPlayCountSave ();
		AchieveSave ();
		// Save runs last, so its PlayerPrefs.Save also flushes the list keys written before it.
		Save ();
	}

	public void AchieveSave(){
		PlayerPrefs.DeleteKey ("achievedata");
		string achievedata = string.Empty;
		for (int i=0; i<achieve.Count; i++) {
			achievedata = achievedata + "," + achieve[i];
		}
		PlayerPrefs.SetString ("achievedata", achievedata.Substring (1));
	}

	
	public static PlayerPrefsData Instance{
		get{
			// Created on first access with empty lists; Init must still be called to load data.
			if(instance == null){
				instance = new PlayerPrefsData();
			}
			return instance;
		}
	}
}
