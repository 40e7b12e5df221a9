/*
 * Saves and loads the game's data tables as JSON text through a lazily created singleton. Each
 * table passes through the shared _data string: CreateXMLNow serializes a table into _data and
 * then writes it to a .txt file in the project's BlackWing/Resources folder. LoadXMLNow loads a
 * Resources text asset into _data and then parses it with LitJson into the matching GameData
 * field. Each write must therefore follow its own serialize, and each parse its own load. XML and
 * Newtonsoft helpers for the whole GameData type sit alongside.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using Newtonsoft.Json;
using LitJson;
using UnityEngine;

public class XMLControl {
	private static XMLControl instance;
	public GameData gamedata;
	
	private string _FileName;
	private string _FileLocation;
	private string _data = string.Empty;
	/// <summary>
	/// The first access creates the instance and runs Init, so _FileLocation and gamedata are set
	/// before any other call.
	/// </summary>
	public static XMLControl Instance
	{
		get{
			if(instance == null){
				instance = new XMLControl();
				instance.Init();
			}
			return instance;
		}
	}
	#region XML
	
	
	
	public void Init()
	{
		_FileName = "SaveData";
		// Application.dataPath is the project's Assets folder in the editor, so files land beside
		// the loaded Resources assets.
		_FileLocation = Application.dataPath + "/BlackWing/Resources/";
		gamedata = GameData.Instance;
	}
	
	/// <summary>
	/// Each table is written to its own file named after the table, replacing any earlier file.
	/// </summary>
	public void CreateXMLNow()
	{
		_data = JsonSerializeObject(GameData.Instance.levelData);
		CreateXML("levelData");
		_data = JsonSerializeObject(GameData.Instance.towerData);
		CreateXML("towerData");
		_data = JsonSerializeObject(GameData.Instance.playerData);
		CreateXML("playerData");
		
		_data = JsonSerializeObject(GameData.Instance.enemyData);
		CreateXML("enemyData");
		_data = JsonSerializeObject(GameData.Instance.weaponmodeData);
		CreateXML("weaponmodeData");
		_data = JsonSerializeObject(GameData.Instance.weaponData);
		CreateXML("weaponData");
		_data = JsonSerializeObject(GameData.Instance.gamebaseData);
		CreateXML("gamebaseData");
		_data = JsonSerializeObject(GameData.Instance.bossData);
		CreateXML("bossData");
		_data = JsonSerializeObject(GameData.Instance.proptyData);
		CreateXML("proptyData");
		_data = JsonSerializeObject(GameData.Instance.achieveData);
		CreateXML("achieveData");
	}
	
	/// <summary>
	/// A missing asset leaves _data unchanged, so that table is parsed from whatever text _data
	/// last held. Only IOException is caught here, and other exceptions propagate.
	/// </summary>
	public void LoadXMLNow()
	{
		try
		{
			LoadXMLFromResources("levelData");
			GameData.Instance.levelData = this.JsonFromString<LevelData>(_data);
			LoadXMLFromResources("towerData");
			GameData.Instance.towerData = this.JsonFromString<TowerData>(_data);
			LoadXMLFromResources("weaponmodeData");
			GameData.Instance.weaponmodeData = this.JsonFromString<WeaponModeData>(_data);
			LoadXMLFromResources("playerData");
			GameData.Instance.playerData = this.JsonFromString<PlayerData>(_data);
			LoadXMLFromResources("enemyData");
			GameData.Instance.enemyData = this.JsonFromString<EnemyData>(_data);
			LoadXMLFromResources("weaponData");
			GameData.Instance.weaponData = this.JsonFromString<WeaponData>(_data);
			LoadXMLFromResources("gamebaseData");
			GameData.Instance.gamebaseData = this.JsonFromString<GameBaseData>(_data);
			LoadXMLFromResources("bossData");
			GameData.Instance.bossData = this.JsonFromString<BossData>(_data);
			LoadXMLFromResources("proptyData");
			GameData.Instance.proptyData = this.JsonFromString<ProptyData>(_data);
			LoadXMLFromResources("achieveData");
			GameData.Instance.achieveData = this.JsonFromString<AchieveData>(_data);
		}
		catch (IOException e)
		{
			Debug.Log("Exception is : " + e.StackTrace);
		}
	}
	
	#endregion
	
	#region XML工具函数   
	
	
	string UTF8ByteArrayToString(byte[] characters) {
		
		UTF8Encoding encoding = new UTF8Encoding();
		string constructedString = encoding.GetString (characters);
		return (constructedString);
	}
	
	byte[] StringToUTF8ByteArray(string pXmlString) {
		UTF8Encoding encoding = new UTF8Encoding();
		byte[] byteArray = encoding.GetBytes(pXmlString);
		return byteArray;
	}
	
	// Serialize an object into an XML string
	string SerializeObject(object pObject) {
		string XmlizedString = null;
		MemoryStream memoryStream = new MemoryStream();
		XmlSerializer xs = new XmlSerializer(typeof(GameData));
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
		xs.Serialize(xmlTextWriter, pObject);
		memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
		XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
		return XmlizedString;
	}
	
	string JsonSerializeObject(object pObject)
	{
		return JsonMapper.ToJson(pObject);
	}
	
	/// <summary>
	/// Uses Newtonsoft for the whole GameData, while the per-table loads use LitJson.
	/// </summary>
	GameData JsonDeserializeFromString(string pJsonString)
	{
		GameData gamedata = (GameData)JsonConvert.DeserializeObject(pJsonString,typeof(GameData));
		return gamedata;
	}
	
	T JsonFromString<T>(string pjson){
		return JsonMapper.ToObject<T>(pjson);
	}
	
	/// <summary>
	/// Setting XmlResolver to null keeps the reader from resolving external resources named in the
	/// document.
	/// </summary>
	object DeserializeObject(string pXmlizedString) {
		Debug.Log("xml Step 0");
		XmlSerializer xs = new XmlSerializer(typeof(GameData));
		Debug.Log("xml Step 1");
		MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
		Debug.Log("xml Step 2");
		Debug.Log("xml Step 3");
		XmlTextReader xmlReader = new XmlTextReader(memoryStream);
		xmlReader.XmlResolver = null;
		return xs.Deserialize(xmlReader);
	}
	
	/// <summary>
	/// Closes the readers only after a successful parse, because a throwing Deserialize skips both
	/// Close calls.
	/// </summary>
	GameData DeserializeFromString(string pXmlizedString)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(GameData));
		StringReader stringReader = new StringReader(pXmlizedString);
		XmlTextReader xmlReader = new XmlTextReader(stringReader);
		xmlReader.XmlResolver = null;
		GameData gamedata = (GameData)serializer.Deserialize(xmlReader);
		stringReader.Close();
		xmlReader.Close();
		return gamedata;
	}
	
	/// <summary>
	/// Writes _data to _FileName with a .txt extension, deleting any existing file first so it is
	/// fully replaced.
	/// </summary>
	void CreateXML()
	{
		StreamWriter writer;
		FileInfo file = new FileInfo(_FileLocation+ "/" + _FileName + ".txt");
		if(!file.Exists)
		{
			writer = file.CreateText();
		}
		else
		{
			file.Delete();
			writer = file.CreateText();
		}
		Debug.Log("dsfd: ");
		writer.Write(_data);
		writer.Close();
	}
	
	void CreateXML(string fileName)
	{
		StreamWriter writer;
		FileInfo file = new FileInfo(_FileLocation+ "/" + fileName + ".txt");
		if(!file.Exists)
		{
			writer = file.CreateText();
		}
		else
		{
			file.Delete();
			writer = file.CreateText();
		}
		Debug.Log("CreateXML: ");
		writer.Write(_data);
		writer.Close();
	}
	
	/// <summary>
	/// Reads _FileName under _FileLocation exactly as named, without adding an extension, into
	/// _data.
	/// </summary>
	void LoadXML()
	{
		StreamReader reader = File.OpenText(_FileLocation+ "/"+_FileName);
		string _info = reader.ReadToEnd();
		reader.Close();
		_data = _info;
	}
	/// <summary>
	/// Resources paths are relative to a Resources folder and omit the extension. Unloading
	/// afterwards frees assets no longer referenced.
	/// </summary>
	void LoadXMLFromResources()
	{
		TextAsset asset = (TextAsset)Resources.Load(string.Empty + _FileName, typeof(TextAsset));
		if(asset != null)
		{
			_data = asset.text;
		}
		Resources.UnloadUnusedAssets();
	}
	void LoadXMLFromResources(string fileName)
	{
		TextAsset asset = (TextAsset)Resources.Load(string.Empty + fileName, typeof(TextAsset));
		if(asset != null)
		{
			_data = asset.text;
		}
	}
	
	/// <summary>
	/// Returns the text directly instead of through _data, with an empty string when the asset is
	/// missing.
	/// </summary>
	public string LoadXMLFromResourcesByStr(string fileName)
	{
		TextAsset asset = (TextAsset)Resources.Load(string.Empty + fileName, typeof(TextAsset));
		if(asset != null)
		{
        	return asset.text;
		}
		return string.Empty;
	}
	#endregion
}
