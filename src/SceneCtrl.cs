using UnityEngine;

/// <summary>
/// Menu pages, on "MainPageCtrl": slides the page shown now out and another in, and opens the menu
/// scene on a given page.
/// </summary>
public class SceneCtrl : MonoBehaviour {
	public static Vector3 up = new Vector3(0,1,0);
	public static Vector3 down = new Vector3(0,-1,0);
	public static Vector3 right = new Vector3(1,0,0);
	public GameObject[] pages;
	static string nowPage = "GameStart";
	static string loadPage = "GameStart";

	// Use this for initialization
	void Start () {
		// The page asked for by LoadPage stands at the origin, the others wait below the screen.
		nowPage = loadPage;
		loadPage = "GameStart";
		for(int i = 0;i < pages.Length;i++){
			if(pages[i].name == nowPage){
				pages[i].transform.position = new Vector3(0,0,0);
			}else{
				pages[i].transform.position = OffScreen(down);
			}
		}
	}

	static Vector3 OffScreen(Vector3 direction){
		return Vector3.Scale(direction,new Vector3(Screen.width,Screen.height,0));
	}

	/// <summary>
	/// The page shown now leaves along direction; page comes in from the opposite side to the
	/// origin.
	/// </summary>
	public static void StartChangePage(string page,Vector3 direction,iTween.EaseType easeType,float time){
		GameObject oldPage = GameObject.Find(nowPage);
		GameObject newPage = GameObject.Find(page);
		iTween.MoveTo(oldPage,iTween.Hash("position",OffScreen(direction),"time",time,"easetype",easeType));
		newPage.transform.position = OffScreen(-direction);
		iTween.MoveTo(newPage,iTween.Hash("position",new Vector3(0,0,0),"time",time,"easetype",easeType));
		nowPage = page;
	}

	public static void LoadPage(string page){
		loadPage = page;
		Application.LoadLevel("MainPage");
	}
}
