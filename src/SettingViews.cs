/*
 * Fills the settings panel and handles its buttons. Start shows the player name, collection
 * progress, the music and sound labels and the avatar. It also registers RefreshUserReName with
 * the rename controller so a rename updates the name text. The music and sound handlers flip the
 * stored state, update the labels and save.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class SettingViews : MonoBehaviour {
	public Text m_UserName;
	public Image m_Face;
	public Image m_Hair;
	public Image m_Decoration;
	public Image m_Body;
	public Text m_UserId;
	public Text m_MaterialSchedule;
	public Text m_CreateSchedule;
	public Text m_Music;
	public Text m_Sound;
	GameObject goLanguage;
	void Start () {
		ControlsBase<ReNameControls>.Instance.Init();
		// The rename controller calls this callback after a rename, keeping the displayed name
		// current.
		ControlsBase<ReNameControls>.Instance.RefreshUserReNameView=RefreshUserReName;
		m_UserName.text=UserBaseInfoControl.Instance.getName();
		if(SettingControl.Instance.getMaterialSchedule().Count<=0){
			m_MaterialSchedule.text="材料收集进度:0%";
		}else{
			// Progress is collected count over total entries times 100, two decimals; e.g. 15 of
			// 60 shows "25.00%".
			m_MaterialSchedule.text="材料收集进度:"+((float)SettingControl.Instance.getMaterialSchedule().Count/(float)Util.Singleton<FileDataManager>.Instance.m_DictMaterialData.Count*100).ToString("f2")+"%";
		}
		if(SettingControl.Instance.getCreateSchedule().Count<=0){
			m_CreateSchedule.text="制造收集进度:0%";
		}else{
			m_CreateSchedule.text="制造收集进度:"+((float)SettingControl.Instance.getCreateSchedule().Count/(float)Util.Singleton<FileDataManager>.Instance.m_DictCraftData.Count*100).ToString("f2")+"%";
		}
		// The label names the action the button will take, so "关闭" (turn off) appears while music
		// is on.
		if(SettingControl.Instance.getMusicState()){
			m_Music.text="关闭";
		}else{
			m_Music.text="开启";
		}

		if(SettingControl.Instance.getSoundState()){
			m_Sound.text="关闭";
		}else{
			m_Sound.text="开启";
		}

		RefreshHead ();
	}
	public void RefreshUserReName(){
		m_UserName.text=UserBaseInfoControl.Instance.getName();
	}
	void Update () {
	}

	//更改头像
	public void RefreshHead(){
		// Outfit and colour arrays share slots: 8 face, 10 hair, 9 decoration, 5 body.
		int [] outfits=UserBaseInfoControl.Instance.getOutfit();
		Vector3 [] outfitRGB=UserBaseInfoControl.Instance.getOutfitRGB();

		NpcOutfitDefine faceData=Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(outfits[8]);
		NpcOutfitDefine hairData=Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(outfits[10]);
		NpcOutfitDefine decorationData=Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(outfits[9]);
		NpcOutfitDefine bodyData=Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(outfits[5]);
		m_Face.overrideSprite=ResourcesLoad.Load<Sprite>("Texture/UI/Npc/"+faceData.Part+"/"+faceData.PartName);
		m_Hair.overrideSprite=ResourcesLoad.Load<Sprite>("Texture/UI/Npc/"+hairData.Part+"/"+hairData.PartName);
		m_Decoration.overrideSprite=ResourcesLoad.Load<Sprite>("Texture/UI/Npc/"+decorationData.Part+"/"+decorationData.PartName);
		m_Body.overrideSprite=ResourcesLoad.Load<Sprite>("Texture/UI/Npc/"+bodyData.Part+"/"+bodyData.PartName);

		// Colour is built from the stored RGB vector with alpha left at 1.
		m_Face.color= new Color(outfitRGB[8].x,outfitRGB[8].y,outfitRGB[8].z);
		m_Hair.color= new Color(outfitRGB[10].x,outfitRGB[10].y,outfitRGB[10].z);
		m_Decoration.color= new Color(outfitRGB[9].x,outfitRGB[9].y,outfitRGB[9].z);
		m_Body.color= new Color(outfitRGB[5].x,outfitRGB[5].y,outfitRGB[5].z);
	}

	public void ClickDressUp(){
		GameObject go=PopDialogControl.Instance.popSecPageDialog("Prefab/DressUp/DressUpView");
		if(go!=null){
			// The tag is set before Init and RefreshView so both see it.
			go.GetComponent<DressUpView>().m_DressUpTag=1;
			go.GetComponent<DressUpView>().Init();
			go.GetComponent<DressUpView>().RefreshView();
		}
	}

	//点击语言
	public void ClickLanguage(){
		PopDialogControl.Instance.popTipsDialog("暂未开放",null,null);
	}

	void ClickChooseLanguage(int tag){
		List<LanguageDataDefine> data=Util.Singleton<ConfigDataManager>.Instance.LoadJson<LanguageDataDefine>("LoadLanguage");
		// Indexes the loaded list by tag; a tag past the list's end throws.
		Debug.Log (data[tag].Identifier);

		if(goLanguage!=null){
			GameObject.Destroy(goLanguage);
		}
	}

	//音乐
	public void ClcikMusic()
	{
		Debug.Log("music");
		// Flips the stored state and shows the opposite action, then saves at once so the choice
		// persists.
		if(SettingControl.Instance.getMusicState()){
			m_Music.text="开启";
			SettingControl.Instance.setMusicState(false);
		}else{
			m_Music.text="关闭";
			SettingControl.Instance.setMusicState(true);
		}
		Util.Singleton<SaveDataManager>.Instance.SaveDate();
	}

	//音效
	public void ClickSound()
	{
		Debug.Log("sound");
		if(SettingControl.Instance.getSoundState()){
			m_Sound.text="开启";
			SettingControl.Instance.setSoundState(false);
		}else{
			m_Sound.text="关闭";
			SettingControl.Instance.setSoundState(true);
		}
		Util.Singleton<SaveDataManager>.Instance.SaveDate();
	}

	//反馈信息
	public void ClickFb()
	{		
		PopDialogControl.Instance.popTipsDialog("暂未开放",null,null);
	}

	
	/// <summary>
	/// Destroys the panel rather than hiding it, so reopening builds a fresh one that runs Start
	/// again.
	/// </summary>
	public void ClickClose()
	{
		Destroy(gameObject);
	}
}
