/*
 * Declares the ad sources and a show-and-preload contract whose fail and close callbacks can be
 * cleared.
 */
using UnityEngine;
public enum AdType{
	AdMob,
	UnityAds,
	InHouse,
	FaceBook,
	PageAd,
	None
}
public interface IShowAd
{
	event System.Action OnFailCallBack;
	event System.Action OnCloseCallBack;
	void Show();
	void InvokeClose();
	void Preload();
	void ClearFailCallBack();
	void ClearCloseCallBack();
	
}
