/*
 * Pause menu that starts hidden at zero scale. Show makes it visible and drops the panel into
 * place. Continue hands control to FlyUICtrl.OnMenu, retry reloads the current scene, and the
 * other buttons load the settings or level-select pages.
 */
using UnityEngine;

public class GameStopMenu : MonoBehaviour {
    public tk2dButton continueButton;
    public tk2dButton retryButton;
    public tk2dButton settingButton;
    public tk2dButton levelButton;
    public GameObject menu;
	// Use this for initialization
	void Start () {
        Hide();

        continueButton.ButtonPressedEvent += OnContinue;
        retryButton.ButtonPressedEvent += OnRetry;
        settingButton.ButtonPressedEvent += OnSetting;
        levelButton.ButtonPressedEvent += OnLevelSelect;
	}

    void OnLevelSelect(tk2dButton evt) {
        SceneCtrl.LoadPage("LevelSelect");
    }

    void OnSetting(tk2dButton evt) {
        SceneCtrl.LoadPage("GameSetting");
    }

    void OnRetry(tk2dButton evt) {
        Application.LoadLevel(Application.loadedLevelName);
    }

    void OnContinue(tk2dButton evt) {
        GameObject.Find("a_FlyUICamera").GetComponent<FlyUICtrl>().OnMenu( null);
    }
	// Update is called once per frame
	void Update () {
	
	}

    public void Hide() {
        this.transform.localScale = new Vector3(0, 0, 0);
    }

    public void Show() {
       this.transform.localScale = new Vector3(1, 1, 1);
       // The panel starts 400 units above its resting spot and eases back to local y 0,
       // overshooting slightly.
       menu.transform.localPosition =new Vector3(0, 400, menu.transform.localPosition.z);
       iTween.MoveTo(menu, iTween.Hash("y", 0, "time", 0.5, "islocal", true, "easeType", iTween.EaseType.easeOutBack));
    }
}
