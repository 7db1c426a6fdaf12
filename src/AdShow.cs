/*
 * Shows an interstitial ad by chance after each finishUploadScore event. ShowAd picks a threshold
 * out of 10 from JumperGameDate's liveTime. WaitTimeRunFunction then draws a random number and
 * shows the ad if it falls below that threshold.
 */
using UnityEngine;
using System;
using System.Collections;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute {
	public MonoPInvokeCallbackAttribute(Type type){
	}
}

/// <summary>
/// Adshow .
/// </summary>
public class AdShow : MonoBehaviour {
    
    void Start () {
        
       GameEvent.finishUploadScore+=ShowAd;         //分数进行更改之后运行显示广告
    }

    void OnDestroy() {
       GameEvent.finishUploadScore-=ShowAd;
    }

    void ShowAd()      //显示广告方法
    {

		double liveTime=JumperGameDate.GetInstance().liveTime;

		// The bands map liveTime to a threshold of 5, 8 or 10, or to no ad below 10; for example,
		// liveTime 30 gives 8.0, which is roughly an 80% chance.
		if(liveTime<10){
			//10s 以下不运行显示广告（广告的显示）
		}else if(liveTime>=10&&liveTime<22){
			StartCoroutine(WaitTimeRunFunction(5.0f));
		}else if(liveTime>=22&&liveTime<45){
			StartCoroutine(WaitTimeRunFunction(8.0f));
		}else{
			StartCoroutine(WaitTimeRunFunction(10.0f));
		}

        
    }

    IEnumerator WaitTimeRunFunction(float showAddPresent) 
    {
        
        // The draw covers 0 to 10, so a threshold of 10 shows the ad on nearly every call.
        float chance=UnityEngine.Random.Range(0.0f, 10.0f);
        yield return new WaitForSeconds(0.1f);                         // 等待0.1秒
       
		if(chance<showAddPresent){  //如果概率小于则显示广告
			GoogleMobileAdsDemoScript.InitADS().ShowInterstitial();//显示广告
		}
  
    }
}
