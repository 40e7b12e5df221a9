// The store, activation, carrier billing, analytics and quitting, through MainPrefab as the game runs.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AndroidBean;
using UnityEngine;
using Xunit;

public class StoreTests
{
	/// <summary>The game started on a save at the given tutorial stage; stand-ins unpaid, records cleared.</summary>
	static Host Boot(int newerLead, string channel = null)
	{
		string dir = World.Fresh();
		if (channel != null) File.WriteAllText(Path.Combine(dir, "StreamingAssets/ChannelID.xml"), "<ChannelIDs><ChannelID>" + channel + "</ChannelID></ChannelIDs>");
		PlayerPrefsData.Instance.Init();
		PlayerPrefsData.Instance.newerLead = newerLead;
		World.Forget<PlayerPrefsData>();
		CTCCBillingPlugin.answerPaid = false;
		CTCCBillingPlugin.calls.Clear();
		AlvaraBillingAndroid.calls.Clear();
		CMCCMMAdnroid.calls.Clear();
		CmBillingAndroid.calls.Clear();
		AlvaraCountAndroid.calls.Clear();
		TDGARecord.all.Clear();
		return Host.StartGame();
	}

	static string SaveFile() { return File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerprefs.txt")); }

	[Fact]
	public void AGemPackIsGrantedOnlyWhenTheCarrierAnswersPaid()
	{
		Host host = Boot(2);
		PlayerPrefsData pp = WholeControl.Instance.ppdata;
		WholeControl.Instance.uamc.GetMorePanelGo();
		string store = host.Run("show StorePanel");
		Assert.Equal(4, store.Split("productitemNoProp(Clone)").Length - 1);
		Assert.Contains("Spar  \"2200\"\n      Price  \"4\"\n      2  [button]", store);
		try
		{
			// packs are sold to an activated game: activation first, paid by this test
			CTCCBillingPlugin.answerPaid = true;
			host.Run("click 2");
			host.Run("click ActivateButton");
			host.Run("click ConfirmButton");
			Assert.True(PlayerPrefs.HasKey("Actived"));
			float before = pp.CurrentDiamond;

			CTCCBillingPlugin.answerPaid = false;
			host.Run("click 2");
			Assert.Contains("Spar  \"2200\"\n  Price  \"4\"", host.Run("show ConfirmWindow/Window/BuyShow"));
			string log = host.Run("click ConfirmButton");
			TDGARecord request = TDGARecord.Of("TDGAVirtualCurrency.OnChargeRequest").Last();
			Assert.Equal(new object[] { "Gems2200", 4.0, "CNY", 2200.0, "电信" }, request.args.Skip(1));
			Assert.Contains("SMSCheck(ZY003, B003, 点击确定将会发送一条4元短信,不含信息费., 发送成功!, True)", log);
			Assert.Contains("smsFail, ZY003,0", log);
			Assert.Equal(before, pp.CurrentDiamond);

			CTCCBillingPlugin.answerPaid = true;
			host.Run("click 2");
			host.Run("click ConfirmButton");
			Assert.Equal(before + 2200, pp.CurrentDiamond);
			Assert.Contains("diamond=" + (before + 2200) + "\n", SaveFile());
		}
		finally { CTCCBillingPlugin.answerPaid = false; }
	}

	[Fact]
	public void WithoutActivationTheStoreAndLevelFiveAskForItAndUnpaidNothingIsUnlocked()
	{
		Host host = Boot(2);
		UIAnimationControl uamc = WholeControl.Instance.uamc;
		GameObject panel = uamc.activatePanel.gameObject;
		uamc.GetMorePanelGo();
		host.Run("click 1");
		Assert.True(panel.activeSelf);
		Assert.False(ConfirmWindow.Instance.window.activeSelf);
		panel.SetActive(false);
		WholeControl.Instance.currGameLevelId = 4;
		uamc.GamePanelGo();
		Assert.True(panel.activeSelf);

		host.Run("click ActivateButton");
		Assert.True(ConfirmWindow.Instance.activeShow.activeInHierarchy);
		Assert.False(ConfirmWindow.Instance.buyShow.activeInHierarchy);
		string log = host.Run("click ConfirmButton");
		Assert.Contains("SMSCheck(ZY001, B001, 点击确定将会发送一条4元短信,不含信息费., 发送成功!, False)", log);
		Assert.Contains("smsFail, ZY001,0", log);
		Assert.False(PlayerPrefs.HasKey("Actived"));
		Assert.False(WholeControl.Instance.isActive);
		Assert.True(panel.activeSelf);
		Assert.Equal("1,1,1,1", PlayerPrefs.GetString("propcountdata"));
		host.Run("click ActivatePanel/CloseButton");
		Assert.False(panel.activeSelf);
	}

	[Fact]
	public void TutorialStageOneGetsTheFreeGemsWithAPlusBanner()
	{
		Host host = Boot(1);
		StoreUIScript store = WholeControl.Instance.uamc.StorePanelAni.GetComponent<StoreUIScript>();
		WholeControl.Instance.uamc.GetMorePanelGo();
		Assert.Equal("5000", store.sparLabel.text);
		float before = WholeControl.Instance.ppdata.CurrentDiamond;
		host.Run("click FreeGemsButton");
		Assert.Equal(before + 5000, WholeControl.Instance.ppdata.CurrentDiamond);
		Assert.Equal("0", store.sparLabel.text);
		Assert.True(store.sparbglabel.gameObject.activeInHierarchy);
		Assert.Equal("[50e4ff]+5000", store.sparbglabel.text);
		Assert.Equal((before + 5000).ToString(), store.showspar.text);
		Assert.Equal("gem_free", TDGARecord.Of("TalkingDataGA.OnEvent").Single().args[0]);
		Assert.Equal(new object[] { 5000.0, "Free Get" }, TDGARecord.Of("TDGAVirtualCurrency.OnReward").Single().args);
		host.Run("frames 61");
		Assert.False(store.sparbglabel.gameObject.activeSelf);
		Assert.False(store.sparbg.gameObject.activeSelf);
	}

	[Fact]
	public void TheOtherCarriersAnswerUnpaidAndGrantNothing()
	{
		Host host = Boot(2);
		int granted = 0;
		AlvaraPaySDK alvara = new GameObject("AlvaraPaySDK").AddComponent<AlvaraPaySDK>();
		alvara.zplaybgLists.Add(new AlvaraPay_Bean { billingcode = "A2", billingtype = 2, billingprice = "4", billingspar = "2200" });
		alvara.onSuccess = (t, s, p, c) => granted++;
		CMCC_MMSDK mm = new GameObject("CMCC_MMSDK").AddComponent<CMCC_MMSDK>();
		mm.cmccbgLists.Add(new CMCC_MM_Bean { billingcode = "M2", billingtype = 2, billingprice = "4", billingspar = "2200" });
		mm.onSuccess = (t, s, p, c) => granted++;
		CmBillingAndroidSDK gb = new GameObject("CmBillingAndroidSDK").AddComponent<CmBillingAndroidSDK>();
		gb.cmccbgLists.Add(new CMCC_GB_Bean { billingcode = "G1", billingtype = 1, billingprice = "4", billingspar = "1000" });
		gb.onSuccess = (t, s, p, c) => granted++;
		CUCCBillingSDK cucc = new GameObject("CUCCBillingSDK").AddComponent<CUCCBillingSDK>();
		cucc.onSuccess = (t, s, p, c) => granted++;
		new GameObject("AlvaraCountSDK").AddComponent<AlvaraCountSDK>();
		host.Run("frames 1");
		Assert.True(AlvaraCountAndroid.inSession);

		alvara.OnBilling(0);
		mm.OnBilling(0);
		mm.OnBilling(0, 2);
		gb.ActiveGame();
		cucc.OnBilling(0);
		cucc.gameObject.SendMessage("SmsResult", "2;U2");
		string log = host.Run("frames 1");
		Assert.Contains("AlvaraPay result is : 0@A2", log);
		Assert.Contains("CMCC_MM billing result is fail! result info is : Paycode:M2,Status:fail", log);
		Assert.Contains("CMCC-GB-Billing : Billing fail . code is G1", log);
		Assert.Equal(new[] { "Alvara", "移动MM", "移动MM" }, TDGARecord.Of("TDGAVirtualCurrency.OnChargeRequest").Select(r => r.args[5]));
		Assert.Equal(0, granted);
		Assert.Empty(TDGARecord.Of("TDGAVirtualCurrency.OnChargeSuccess"));

		Assert.Contains("TalkingDataGA.OnEnd", host.Run("quit"));
		Assert.False(AlvaraCountAndroid.inSession);
	}

	[Fact]
	public void AnalyticsStartOnTheShippedChannelAndSendTheGamesEvents()
	{
		Boot(2, "wt7");
		Assert.True(TalkingDataGA.started);
		Assert.Equal("wt7", TalkingDataGA.channelId);
		string device = TalkingDataGA.GetDeviceId();
		Assert.Equal(device, StatisticsID.deviceID);
		Assert.Equal(device, TDGARecord.Of("TDGAAccount.SetAccount").Single().args[0]);

		TalkingDataSDK.Instance.UploadShip(0);
		TalkingDataSDK.Instance.UploadProperty(2);
		TalkingDataSDK.Instance.UploadStage(1);
		WholeControl.Instance.ActiveGame();
		Assert.Equal(new object[] { "build_1", "hole_use", "stage_1" }, TDGARecord.Of("TalkingDataGA.OnEvent").Select(r => r.args[0]));
		Assert.StartsWith(device, (string)TDGARecord.Of("TDGAVirtualCurrency.OnChargeRequest").Single().args[0]);
	}

	[Fact]
	public void EscapeShowsTheQuitWindowWhoseButtonQuitsAndSavesProgress()
	{
		Host host = Boot(2);
		WholeControl.Instance.ppdata.CurrentShips[1] = 3;
		host.Run("key Escape");
		Assert.True(WholeControl.Instance.gameQuitWindow.activeSelf);
		Assert.DoesNotContain("playerdata=0,0,1,0,3,", SaveFile());
		host.Run("click YesButton");
		Assert.True(Application.isQuitting);
		Assert.Contains("playerdata=0,0,1,0,3,", SaveFile());
	}

	[Fact]
	public void TheCrlfBillingTableAndTheCarriersAnswersAreReadAsCoded()
	{
		Boot(2);
		Assert.Contains("\r\nZY002,", ((TextAsset)Resources.Load("BillingTxtData/ctcc-data")).text);
		List<CTCC_Bean> beans = CTCCBillingSDK.Instance.ctccbgLists;
		Assert.Equal(new[] { "ZY001", "ZY002", "ZY003", "ZY004", "ZY005" }, beans.Select(b => b.feecode));
		Assert.Equal(new[] { 1, 2, 2, 2, 2 }, beans.Select(b => b.billingtype));

		WholeControl.Instance.uamc.GetMorePanelGo();
		GameObject sdk = CTCCBillingSDK.Instance.gameObject;
		float d = WholeControl.Instance.ppdata.CurrentDiamond;
		sdk.SendMessage("smsFail", "ZY002,0");
		Assert.Equal(d, WholeControl.Instance.ppdata.CurrentDiamond);
		sdk.SendMessage("smsFail", "ZY002,1");
		Assert.Equal(d + 1000, WholeControl.Instance.ppdata.CurrentDiamond);
		sdk.SendMessage("smsOK", "ZY003");
		sdk.SendMessage("smsOK", "ZY999");
		Assert.Equal(d + 3200, WholeControl.Instance.ppdata.CurrentDiamond);
	}
}
