using UnityEngine;

/// <summary>
/// One level button of the level picker (Prefabs/UI/StarItem). The name sprite starts with
/// "cn_" or "en_", so BaseUIBehaviour.ChangeLangeuage can swap its language.
/// </summary>
public class LevelStarItemScript : MonoBehaviour {
	public UISprite starSprite;//星星
	public UISprite nameSprite;//关卡名
	public GameObject selectSprite;//选中框

	public void Init(int level, string starName, string levelName)
	{
		starSprite.spriteName = starName;
		nameSprite.spriteName = levelName;
	}

	public void Select(bool isSelect)
	{
		selectSprite.SetActive(isSelect);
	}
}
