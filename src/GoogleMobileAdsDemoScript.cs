using UnityEngine;
using GoogleMobileAds.Api;

// Example script showing how to invoke the Google Mobile Ads Unity plugin.
public class GoogleMobileAdsDemoScript{
    /// <summary>
    /// Lazy singleton: the first InitADS call builds it, and the constructor requests an ad at
    /// once.
    /// </summary>
    private static GoogleMobileAdsDemoScript ads;     //ads单例
    private InterstitialAd interstitial; //插屏广告
    private GoogleMobileAdsDemoScript(){         //构造函数
        RequestInterstitial();
    }
    private static string outputMessage = string.Empty;         //信息显示界面字符串
    public static GoogleMobileAdsDemoScript InitADS(){    //广告初始化
        if (ads == null) {
            ads = new GoogleMobileAdsDemoScript();
        }
        return ads;
	}
    public static string OutputMessage {    //信息显示
        set { outputMessage = value; }
    }
#region Interstitial ad methods         //插屏广告方法 

    private void RequestInterstitial() {         //请求插屏广告
        string interstitialAdUnitId="ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
		// Initialize an InterstitialAd.
        interstitial = new InterstitialAd(interstitialAdUnitId);   //插屏广告初始化
        // Called when an ad request has successfully loaded..//广告请求成功加载
        this.interstitial.AdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.//广告请求失败
        this.interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when an ad is shown.                                 //广告展示
        this.interstitial.AdOpened += HandleInterstitialOpened;
        // Called when the ad is closing.                                //广告关闭中
        this.interstitial.AdClosing += HandleInterstitialClosing;       
        // Called when the ad is closed.                                //广告关闭
        this.interstitial.AdClosed += HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.//广告显示，用户离开本软件
        this.interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
		
		//in-app的广告处理操作
		GoogleMobileAdsDemoHandler h = new GoogleMobileAdsDemoHandler();
		// The purchase handler and all events are attached before LoadAd, so no callback from this
		// load is missed.
		interstitial.SetInAppPurchaseHandler(h);
		
		
        // Load the interstitial with the request.                        //加载广告请求
        this.interstitial.LoadAd(createAdRequest());
    }
	
	private AdRequest createAdRequest(){				//创建广告请求
		// A new request is built for every load, with the keyword "game" and the two listed test
		// devices.
		return new AdRequest.Builder().AddKeyword("game").AddTestDevice("SIMULATOR").AddTestDevice("TEST_DEVICE_ID").Build();
	}
    public void ShowInterstitial()          //展示广告
    {
        // If no ad is loaded yet, the call does nothing; the ad is skipped, not queued.
        if (interstitial.IsLoaded()) {
            interstitial.Show();
        }
        else 
        {
        }
    }
    //顺序为：
	//插屏广告加载成功：HandleInterstitialLoaded----广告弹出：HandleInterstitialOpened----其他触发事件：HandleInterstitialClosing----广告关闭时间触发：HandleInterstitialClosed
    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
    }

    void HandleInterstitialClosing(object sender, System.EventArgs args)
    {
    }

    public void HandleInterstitialClosed(object sender, System.EventArgs args)  //广告关闭
    {
        // The shown ad is destroyed and a new InterstitialAd is requested. RequestInterstitial
        // replaces the field and attaches handlers to the new instance, so the next
        // ShowInterstitial uses a new ad.
        interstitial.Destroy();
        RequestInterstitial();
    }

    public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)  //用户离开本应用
    {
        interstitial.Destroy();
    }
	#endregion
#endregion
}
public class GoogleMobileAdsDemoHandler : IInAppPurchaseHandler {
	
	
	/// <summary>
	/// A sku counts as valid only on an exact, case-sensitive match with an entry here; null or
	/// unlisted skus return false.
	/// </summary>
	private readonly string[] validSkus = {
			"android.test.purchased",
	};
	public void OnInAppPurchaseFinished(IInAppPurchaseResult result) {                    //购买完成后的处理
	  // FinishPurchase is called before the message is set.
	  result.FinishPurchase();//道具代码，暂时没用上
	  GoogleMobileAdsDemoScript.OutputMessage = "Purchase Succeeded! Credit user here.";
	}
	public bool IsValidPurchase(string sku) {
	  foreach (string s in validSkus) {
		if (sku == s) return true;
	  }
	  return false;
	}
	public string AndroidPublicKey { get { return null; } }
}
