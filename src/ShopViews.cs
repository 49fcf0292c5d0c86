/*
 * Builds the gem shop from the "GemsPrice" config, one row per entry, and handles purchases. Each
 * row's "first" badge is kept in m_Label and shown only while that row's purchase count is zero.
 * ClickBuy grants diamonds, doubling the base amount on a row's first purchase, records the count,
 * refreshes the badges and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShopViews : ViewBase<ShopViews> {
	public VerticalLayoutGroup m_Layout;
	public Image[] m_Label;
	void Start () {

		Init();
	}
	

	void Update () {
	
	}
	void Init(){

		List<ShopDataDefine> data=Util.Singleton<ConfigDataManager>.Instance.LoadJson<ShopDataDefine>("GemsPrice");
		m_Label=new Image[data.Count];		
		for(int i=0;i<data.Count;i++){
			// The for-loop variable is shared by all closures, so the handler captures this copy;
			// capturing i would pass data.Count.
			int index=i;		
			GameObject go = UnityEngine.Object.Instantiate (ResourcesLoad.Load<GameObject> ("Prefab/Shop/shop_item")) as GameObject;
			go.transform.SetParent (m_Layout.transform, false);
			Transform [] ts = go.GetComponentsInChildren<Transform> ();		
			foreach (Transform t in ts) {		
				switch (t.name) {
				case "num":
					t.GetComponent<Text>().text=data[i].GemAmount.ToString();
					break;			
				case "tip":
					t.GetComponent<Text>().text="额外赠送"+data[i].ExtraGems+"钻";
					break;										
				case "price":
					t.GetComponent<Text>().text="￥"+data[i].Price.ToString();
					break;
				case "buy":
					t.GetComponent<Button>().onClick.AddListener(()=>{ClickBuy(index);});
					break;
				case "first":
					m_Label[index]=t.GetComponent<Image>();
					break;
				case "icon":
					// Icon paths are numbered from 1, e.g. the first row loads "sc_zs_01".
					t.GetComponent<Image>().overrideSprite=ResourcesLoad.Load<Sprite>("Texture/UI/Shop/sc_zs_0"+(i+1));
					t.GetComponent<Image>().SetNativeSize();
					break;
				}
			}					
		}
        RefreshView();


	}
    void RefreshView()
    {
        List<ShopDataDefine> data = Util.Singleton<ConfigDataManager>.Instance.LoadJson<ShopDataDefine>("GemsPrice");

        int[] recharge = ControlsBase<UserBaseInfoControl>.Instance.getUserRecharge();

        if (recharge == null || recharge.Length == 0)
        {

            // A missing or empty purchase record counts as zero purchases, so every badge shows.
            recharge = new int[m_Label.Length];
        }
        for (int i = 0; i < m_Label.Length; i++)
        {
            if(recharge[i]==0)
            {
                m_Label[i].gameObject.SetActive(true);
            }
            else
            {
                m_Label[i].gameObject.SetActive(false);
            }
        }
    }
	void ClickBuy(int tag)
	{
		List<ShopDataDefine> data=Util.Singleton<ConfigDataManager>.Instance.LoadJson<ShopDataDefine>("GemsPrice");

		int[] recharge=ControlsBase<UserBaseInfoControl>.Instance.getUserRecharge();

		if(recharge==null||recharge.Length==0){

			recharge=new int[data.Count];
		}
			// First purchase grants double the base amount plus the extra; e.g. 60 base and 6
			// extra gives 126, later buys give 66.
			if(recharge[tag]==0){				
				ControlsBase<StatisticControl>.Instance.CustomEvent("AddDiamond_Recharge", data[tag].ExtraGems+data[tag].GemAmount*2);
				ControlsBase<UserBaseInfoControl>.Instance.addDiamond(data[tag].ExtraGems+data[tag].GemAmount*2);


			}else{
				ControlsBase<StatisticControl>.Instance.CustomEvent("AddDiamond_Recharge", data[tag].ExtraGems+data[tag].GemAmount);
				ControlsBase<UserBaseInfoControl>.Instance.addDiamond(data[tag].ExtraGems+data[tag].GemAmount);
			}
			// The incremented count is stored back so later buys and the badge refresh see it.
			recharge[tag]++;
			ControlsBase<UserBaseInfoControl>.Instance.setUserRecharge(recharge);
		ControlsBase<StatisticControl>.Instance.NewBusinessEvent("RMB", data[tag].Price, "diamond", data[tag].GemAmount.ToString(), "shop");
        RefreshView();
        Util.Singleton<SaveDataManager>.Instance.SaveDate();
	}
	public void ClickClose()
	{
		this.gameObject.SetActive (false);
	}

}
