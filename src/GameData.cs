/*
 * Holds static settings and progress shared across scenes. Awake loads them from PlayerPrefs and
 * SaveData writes them back. The music and sound flags are stored as the strings that
 * bool.ToString gives.
 */
using UnityEngine;

public class GameData : MonoBehaviour {

	public static bool isMusicOn  = true;
	public static bool isSoundOn  = true;
	public static bool isStop = false;
	public static int[] levelkstar = new int[4]{0,10,25,40};
	public static int nowLevel = 1;
	public static int lvlfailed = 0;
	void Awake(){
		LoadData();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public static void LoadData(){
	
		// Level 1's key is written as 1 on every load. Missing settings default to "True", and any
		// other stored string turns the flag off.
		PlayerPrefs.SetInt("level"+1,1);
		string music = PlayerPrefs.GetString("GameMusic","True");
		string sound = PlayerPrefs.GetString("GameSound","True");
		if(music == "True"){
			isMusicOn = true;
		}else{
			isMusicOn = false;
		}
		if(sound == "True"){
			isSoundOn = true;
		}else{
			isSoundOn = false;
		}
	}
	public static void SaveData(){
		Debug.Log(isMusicOn.ToString());
		PlayerPrefs.SetString("GameMusic",isMusicOn.ToString());
		PlayerPrefs.SetString("GameSound",isSoundOn.ToString());
		// Adds up levelstars1 to levelstars20, counting missing keys as 0, into "allstars".
		int s = 0;
		for(int i=1;i<21;i++){
			s+=PlayerPrefs.GetInt("levelstars"+i,0);
		}
		
		PlayerPrefs.SetInt("allstars",s);
	}
}
