/*
 * Shows the food a selected NPC can be served and runs the serving flow. RefreshView rebuilds the
 * grid from the food backpack and wires each entry to a detail popup and to ClickEat. ClickEat
 * opens a quantity dialog whose confirm handler spends the food, pays coins, stamps the NPC's eat
 * time, saves and rebuilds the grid. Update reads that eat time every frame to show or hide the
 * cooldown overlay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ServerView :ViewBase<ServerView>  {
	public GridLayoutGroup m_Layout;
	public GameObject m_Limit;
	public Text m_EatTime;
	/// <summary>
	/// Summed material time for the food being served, per unit. The confirm closures read this
	/// field when clicked, so a later ClickEat call changes what an earlier dialog pays.
	/// </summary>
	int m_TotalTime;
	void Start(){
		Init ();
	}

	void Update(){
		if(m_EatTime!=null){
			long nowTime=TimeUtil.GetTimeStamp(true);
			// Seconds left = 21600 minus time elapsed since the NPC last ate; e.g. elapsed 600
			// leaves 21000 on the countdown.
			float time=21600L-(nowTime-NpcControl.Instance.GetNpcObj(NpcControl.Instance.m_SelectNpcId).m_EatStartTime);
			if(time>0){
				m_Limit.SetActive(true);
				m_EatTime.text=NpcControl.Instance.GetNpcObj(NpcControl.Instance.m_SelectNpcId).m_NpcName+"吃饱了\n"+TimeUtil.GetSecondStrings((long)time)+"后可再次服务";
			}else{
				m_Limit.SetActive(false);
			}
		}
	}
	//初始化
	void Init(){
		RefreshView ();
	}
	//更新view
	void RefreshView(){

		// GetComponentsInChildren also returns the layout's own RectTransform, so the name check
		// is what keeps the container (and any other "Content" object) from being destroyed.
		RectTransform[] rs = m_Layout.GetComponentsInChildren<RectTransform> ();
		foreach (RectTransform r in rs) {		
						if (r.name != "Content") {
								Destroy (r.gameObject);
						}
			}


		Dictionary<int,int> dictFood= BackpackControl.Instance.getDictFoodBackpack();
		foreach(KeyValuePair<int,int> item in dictFood){

			// The item's category is the first decimal digit of its id, e.g. 2015 becomes "2" and
			// then 2; only category 2 with a positive count is listed.
			int id=item.Key;
			string str = id.ToString ();
			str = str.Substring (0, 1);
			id = int.Parse (str);
			if (id == 2 && item.Value>0) {

								CraftDataDefine craft = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<CraftDataDefine> (item.Key);

								// Crafted items that are not marked eatable get no entry.
								if (craft.Eatable != 1) {

										continue;
								}				

								GameObject go = UnityEngine.Object.Instantiate (ResourcesLoad.Load<GameObject> ("Prefab/Server/ServerItem")) as GameObject;
								go.transform.SetParent (m_Layout.transform, false);
								RectTransform[] rt = go.GetComponentsInChildren<RectTransform> ();
								foreach (RectTransform r in rt) {		
						switch (r.name) {
						case "EatBtn":
							// The lambdas capture the per-iteration foreach variable and craft, so
							// each button acts on its own item.
							r.GetComponent<Button> ().onClick.AddListener (() => {
								ClickEat(item.Key);
							});
							break;
						// Instantiate appends "(Clone)" to the prefab name, so this case matches
						// the item's root object.
						case "ServerItem(Clone)":
							r.GetComponent<Button> ().onClick.AddListener (() => {							
								GameObject tempGO=PopDialogControl.Instance.popSecPageDialog("Prefab/Server/FoodDetail");
								if(tempGO!=null){
									Transform trans=tempGO.transform.Find("background");
									// The icon key joins category and full id, e.g. "2-2015".
									trans.Find("FoodBg").Find("FoodImg").GetComponent<Image>().overrideSprite = ResourcesLoad.Load<Sprite>(ItemControls.Instance.getItemIconStr(id.ToString()+"-"+item.Key));
									trans.Find("NameBg").Find("name").GetComponent<Text>().text=craft.Item_CN;
									// The count is read again when the popup opens, so it reflects
									// changes made after the grid was built.
									trans.Find("NumBg").Find("num").GetComponent<Text>().text="数量: "+BackpackControl.Instance.getDictFoodBackpack()[item.Key];
									trans.Find("intruduce").Find("Content").GetComponent<Text>().text=craft.Description;							
									trans.Find("intruduce").Find("Effect").GetComponent<Text>().text="物品效果 :\n  "+craft.Description;									
									trans.Find("FeedBtn").GetComponent<Button>().onClick.AddListener(()=>{ClickEat(item.Key);});
								}
							});
							break;
						case "foodImg":
							r.GetComponent<Image> ().overrideSprite = ResourcesLoad.Load<Sprite> (ItemControls.Instance.getItemIconStr(id.ToString()+"-"+item.Key));		
							r.GetComponent<Image> ().SetNativeSize ();						
							break;
						case "Name":
							r.GetComponent<Text>().text=craft.Item_CN;
							break;
						}
					}
				}





		}
		// Resets the grid's vertical offset so the rebuilt list starts at the top.
		m_Layout.transform.localPosition=new Vector3(m_Layout.transform.localPosition.x,0,0);
	}
	//食用
	void ClickEat(int id){
		//事实数量为1，bug显示纠正为1
		int number = 1;
		// The material times are summed again for this food.
		m_TotalTime=0;
		CraftDataDefine data=Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<CraftDataDefine>(id);
		if (data==null) {
			return;
		}

		int itemId=id;
		string str = itemId.ToString ();
		str = str.Substring (0, 1);
		itemId = int.Parse (str);

		GameObject tempGO=PopDialogControl.Instance.popSecPageDialog("Prefab/Server/ServerDetail");
				if(tempGO!=null){				
					Transform trans=tempGO.transform.Find("background");
			trans.Find("icon").GetComponent<Image>().overrideSprite = ResourcesLoad.Load<Sprite>(ItemControls.Instance.getItemIconStr(itemId.ToString()+"-"+id));		
			trans.Find("icon").GetComponent<Image> ().SetNativeSize ();
			ItemStruct[] materials= ItemControls.Instance.getItemInfos(data.Materials);
			// At most the first four materials are counted; extra entries are ignored.
			for(int i=0;i<4;i++){
				if(i<materials.Length){
					MaterialsDataDefine materialsData=Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<MaterialsDataDefine>(materials[i].id);
					m_TotalTime+=materialsData.time*materials[i].nums*number;

				}
			}
			// Unit price is 30% of the summed time; e.g. a total of 100 shows 30.
			trans.Find("price").GetComponent<Text>().text="单价: "+m_TotalTime*0.3f;
			trans.Find("totalprice").GetComponent<Text>().text="总价: "+m_TotalTime*0.3f*number;
			// The cap is the owned count, limited to the level's serve limit.
			int maxNum=BackpackControl.Instance.getDictFoodBackpack()[id];
			int limitNum=0;
			//假如等级为1，控制食用量为10
			if (NpcControl.Instance.GetNpcObj(NpcControl.Instance.m_SelectNpcId).m_Level==1) {
				limitNum=10;
			}else{								
				// When several entries match the level, the last one wins; with no match the limit
				// stays 0.
				foreach(KeyValuePair<int,NpcLevelDefine> item in Util.Singleton<FileDataManager>.Instance.m_DictNpcLvData){
					if(NpcControl.Instance.GetNpcObj(NpcControl.Instance.m_SelectNpcId).m_Level==item.Value.Level){
						limitNum=item.Value.ServeLimit;
					}
				}
			}
			if(maxNum>=limitNum){
				maxNum=limitNum;
			}
			
			
			trans.Find("numBar").GetComponent<Scrollbar>().onValueChanged.AddListener((float x)=>{
				trans.Find("numBar").GetComponent<Image>().fillAmount=x;
				// Slider position scales to a count, e.g. x=0.5 with maxNum 7 gives 3. The result
				// is clamped to maxNum and then to at least 1, so a zero cap still yields 1.
				number=(int)(x*maxNum);
				if(number>=maxNum){
					number=maxNum;
				}
				
				if(number<=0){
					number=1;
				}
				trans.Find("num").GetComponent<Text>().text=number.ToString();
				// The total is truncated to an int here, while the initial label is not.
				trans.Find("totalprice").GetComponent<Text>().text="总价: "+(int)(m_TotalTime*0.3f*number);
				
			});
			trans.Find("ConfirmBtn").GetComponent<Button>().onClick.AddListener(()=>{
				ControlsBase<GuideControl>.Instance.addGuideRecord("4-1-0-1");
				ControlsBase<StatisticControl>.Instance.CustomEvent("Eat_"+id, number);
				// Stamping the eat time starts the cooldown that Update counts down.
				NpcControl.Instance.GetNpcObj(NpcControl.Instance.m_SelectNpcId).m_EatStartTime=TimeUtil.GetTimeStamp(true);
				BackpackControl.Instance.addFoodItem(id,-number);
				GameObject food=PopDialogControl.Instance.popSecPageDialog("Prefab/Server/ServerResult");
				if(food!=null){
				Transform popTrans=food.transform.Find("background");
				popTrans.Find("name").GetComponent<Text>().text=NpcControl.Instance.GetNpcObj(NpcControl.Instance.m_SelectNpcId).m_NpcName;
				popTrans.Find("content").GetComponent<Text>().text=NpcControl.Instance.GetNpcObj(NpcControl.Instance.m_SelectNpcId).m_NpcName+"食用了"+data.Item_CN;
				popTrans.Find("Effect").GetComponent<Text>().text="金币增加"+(int)(m_TotalTime*0.3f*number);
				// The coin amount uses the same truncated formula as the displayed total.
				UserBaseInfoControl.Instance.addCoins((int)(m_TotalTime*0.3f*number));
				ControlsBase<StatisticControl>.Instance.CustomEvent("EatAddCoin", (int)(m_TotalTime*0.3f*number));
				}
				Util.Singleton<SaveDataManager>.Instance.SaveDate();
				RefreshView();
			});
			
			
		}
		
		
	}

}
