/*
 * Wraps the native ad calls for reward videos and interstitials behind a singleton that creates
 * itself on first access and survives scene loads. ShowRewardAd queues the caller's callback on a
 * private event. The native side then calls OnRewardedAd or OnRewardPlayFailed, which invoke that
 * event with true or false and then clear it.
 */
using UnityEngine;
using System;
/// <summary>
/// Ad slots of the reward videos.
/// </summary>
public static class AdShowScene
{
	public const int speedup = 7;
}
public class AdMgr : MonoBehaviour
{
	/// <summary>
	/// Interstitial slots.
	/// </summary>
	public static class ADSSHOWTYPE
	{
		public const int LEVELPREVIEW = 6;
	}
	private event System.Action<bool> AdPlayresult;
	[HideInInspector]
	private static AdMgr _instance = null;
	public static AdMgr Instance{
		get{ 
			if(_instance == null){
				GameObject gameObject = new GameObject ();
				gameObject.name = "AdMgr";
				_instance = gameObject.AddComponent<AdMgr> ();
				DontDestroyOnLoad (gameObject);
			}
			return _instance;
		}
	}

	void Start ()
	{}

	#region 激励视频 
	public bool IsRewardVideoAdLoaded{ 
		get{ 
			return true;
		}
	}
	public void ShowRewardAd (System.Action<bool> playrusult, int Vedioindex)
	{
		AdPlayresult+=playrusult;
		NativeConnect.Connect.showVideo (Vedioindex,playrusult);
	}
	/// <summary>
	/// 开启插屏广告
	/// </summary>
	/// <param name="vedioindex"> 1 ：开启插屏   正常的  0：关闭插屏广告</param>
	public void ShowInterAd (int vedioindex){
		NativeConnect.Connect.showBlock (vedioindex);
	}
	public void OnRewardedAd ()
	{   
		// Every callback queued since the last result gets the same answer, and clearing the event
		// afterwards keeps any of them from firing twice.
		if (AdPlayresult != null) {
			AdPlayresult (true);
			AdPlayresult = null;
		}
	}
	public void OnRewardAdStatusChange(){
	}
	public void OnRewardPlayFailed(){
		if(AdPlayresult!=null){
			AdPlayresult (false);
			AdPlayresult = null;
		}
	}

	public void OnRewardAdClosed(){
	}	
    #endregion
}
