/*
 * Opens a store listing of more games each time the linked tk2d button is pressed.
 */
using UnityEngine;

public class moregames : MonoBehaviour {
	
	public tk2dButton button;
	// Use this for initialization
	void Start () {
		button.ButtonPressedEvent += OnMoreGames;
	}

	void OnMoreGames(tk2dButton evt){
		
		Debug.Log("moregames!!!");
		// The web page is opened only if the OpenURL call throws.
		try {  
			Application.OpenURL("market://search?q=pub:WelbeVel");
		} catch {  
			Application.OpenURL("https://play.google.com/store/apps/developer?id=WelbeVel");  
		}  
	}
}
