/*
 * Shows and sells the four items at the price of their current CurrentPropertys entry. Each time
 * the panel is enabled it rewrites every count and price label. Buy spends diamonds to add one
 * unit, up to 999, and then saves the counts.
 */
using UnityEngine;
using System.Collections.Generic;
public class ReBuyPropertyScript : MonoBehaviour {

    public List<UILabel> items = new List<UILabel>();
    public List<UILabel> priceItems = new List<UILabel>();
	
    private void OnEnable()
    {
        Init();
    }
    private void Init()
    {
        for (int i = 0; i < 4; i++)
        {
            int level = WholeControl.Instance.ppdata.CurrentPropertys[i];

            ProptyInfo pti = WholeControl.Instance.proptyData.allProptyInfo[i.ToString()][level];
            int count = WholeControl.Instance.ppdata.PropertyCounts[i];

            items[i].text = count + "/999";
            // The price is cast to int, so 12.8 shows as 12.
            priceItems[i].text = ((int)pti.price) + string.Empty;

        }
    }
    private void Buy(GameObject prop)
    {
        // The pressed object's name must be the item index, for example "2".
        int id = int.Parse(prop.name);
        int level = WholeControl.Instance.ppdata.CurrentPropertys[id];
        float price = (float)WholeControl.Instance.proptyData.allProptyInfo[id.ToString()][level].price;
        if (WholeControl.Instance.ppdata.CurrentDiamond >= price)
        {
            // A count of 998 can rise to 999, but at 999 the purchase is refused with a warning.
            if (WholeControl.Instance.ppdata.PropertyCounts[id] + 1 <= 999)
            {
                // The analytics event takes its name from the item's entry 0, while the charge
                // uses the price of the current entry.
                ProptyInfo pti = WholeControl.Instance.proptyData.allProptyInfo[id.ToString()][0];
                TDGAItem.OnPurchase(pti.name, 1,price);
                WholeControl.Instance.bub.AddDiamond(price * (-1));
                WholeControl.Instance.ppdata.PropertyCounts[id]++;
                WholeControl.Instance.ppdata.PropertyCountSave();
                items[id].text = WholeControl.Instance.ppdata.PropertyCounts[id] + "/999";
            }
            else
            {
                Debug.LogWarning("This Count has been max count~!");
            }
        }
        else
        {
            Debug.LogWarning("Money Money You Know~?");
        }
    }
    private void Update () {
	
	}
}
