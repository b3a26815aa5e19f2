using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button")]
public class houseadnew : UIButtonColor
{
	string bannerid = "YOUR_BANNER_ID";
	public int bwidth = 200;
	public int bheight = 166;
	public float bxp = 0.75f;
	public float byp = 0.4f;
	public int timer;
	public bool destroyads;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	Texture2D bannerimg;
	string bannerurl;
	bool loadedinfo;
	float ratioscale;
	float newObjectWidth;
	float newObjectHeight;
	public static UIButton current;
	
	void Start()
	{

		// Renames the fourth ancestor to "housead", so this object needs at least four parents.
		this.transform.parent.parent.parent.parent.name = "housead";
		StartCoroutine(loadbanner());
	}
	void OnClick()
	{

		print("click");
		StartCoroutine(makeclick());

	}
	
	IEnumerator loadbanner()
	{
		print(" loadhttp://mads.welbevel.com/md.request.php?s="+bannerid+"&o=YOUR_PUBLISHER_ID&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
		WWW www = new WWW("http://mads.welbevel.com/md.request.php?s="+bannerid+"&o=YOUR_PUBLISHER_ID&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
		yield return www;
		// The reply is split on "-vg-". Part 1 is the click URL and part 2 is the image URL, so a
		// failed request or a reply of fewer than three parts loads no banner.
		string[] arr = www.text.Split(new string[]{"-vg-"},StringSplitOptions.None);
		if(www.error != null || arr.Length < 3){
			yield break;
		}

		bannerurl = arr[1];
	
		www = new WWW(arr[2]);
		// LoadImageIntoTexture replaces the 300x250 placeholder with the downloaded image's size.
		// Each new banner reuses the first one's texture.
		if(bannerimg == null){
			bannerimg = new Texture2D(300, 250, TextureFormat.ARGB32,false);
		}
		yield return www;
		www.LoadImageIntoTexture(bannerimg);

		print("start "+Screen.width );
		newObjectWidth = bwidth;
		newObjectHeight = bheight;
	
		loadedinfo = true;
		print("loadbanner");
		gameObject.GetComponent<UITexture>().mainTexture = bannerimg;
	}
	IEnumerator makeclick()
	{
		// The click asks the server for the link. Only http, https or market links are opened. A
		// new banner follows 5 s later.
		WWW www = new WWW(bannerurl+"&givelink=1");
		yield return www;
		if(IsOpenableLink(www.text)){
			Application.OpenURL(www.text);
		}
		StartCoroutine(loadnewbanner());
	}
	/// <summary>
	/// Empty, relative or malformed links, and any other scheme, return false. Surrounding spaces
	/// are trimmed first.
	/// </summary>
	static bool IsOpenableLink(string link)
	{
		Uri uri;
		if(string.IsNullOrEmpty(link) || !Uri.TryCreate(link.Trim(), UriKind.Absolute, out uri)){
			return false;
		}
		return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == "market";
	}
	IEnumerator loadnewbanner()
	{
		yield return new WaitForSeconds(5);
		StartCoroutine(loadbanner());
	}
	
}
