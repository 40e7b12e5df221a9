using UnityEngine;

/// <summary>
/// One gem pack of the store (Prefabs/UI/productitemNoProp, which has no item labels).
/// </summary>
public class ProductItemScriptad : MonoBehaviour {
	public UILabel sparLabel; //购买标签
	public UILabel rmbLabel;//价格标签
	public UILabel propNameLabel;//道具名
	public UILabel propCountLabel;//道具数量

	public UIButton buyButton;//购买按钮

	/// <summary>
	/// The button name is set to the product number so StoreUIScript.OnClick can parse it back.
	/// </summary>
	public void Init(int id, string spar, string rmb, string propname, string propcount)
	{
		sparLabel.text = spar;
		rmbLabel.text = rmb;
		if (propNameLabel != null)
		{
			propNameLabel.text = propname;
		}
		if (propCountLabel != null)
		{
			propCountLabel.text = propcount;
		}
		buyButton.gameObject.name = id.ToString();
	}
}
