/*
 * Shows the game-over menu: it stays hidden at zero scale until Show is called. Show stops the
 * game and plane, picks a tip sprite, and pops the menu in. The retry button loads the "Loading"
 * scene, and the level-select button opens that page.
 */
using UnityEngine;

public class GameOverMenu : MonoBehaviour {
    public GameObject menu;
    public tk2dButton levelSelectButton;
    public tk2dButton reTryButton;
    public tk2dSprite tip;
    bool isShow = false;
	// Use this for initialization
	void Start () {
        this.transform.localScale= new Vector3(0,0,0);
        reTryButton.ButtonPressedEvent += OnRetry;
        levelSelectButton.ButtonPressedEvent += OnLevelSelect;
	}

    void OnLevelSelect(tk2dButton evt) {
        SceneCtrl.LoadPage( "LevelSelect");
    }
    void OnRetry(tk2dButton evt) {
        Application.LoadLevel("Loading");
    }
	// Update is called once per frame
	void Update () {
	
	}

    public void Show(int i) {
        // The isShow flag lets only the first call run, so the sound, ad resource and stop happen
        // once.
        if (isShow) {
            return;
        }
        isShow = true;
        Instantiate(Resources.Load("housead"));
        SoundEffect.PlayEffect("ps_Lose");
        GameData.isStop = true;

        GameObject.Find("GamePlane").GetComponent<plane>().Stop();

        // Values other than 1, 2 or 3 leave the tip sprite as it was.
        if (i==1) {
            tip.SetSprite("t_go1");
        }
        if (i == 2) {
            tip.SetSprite("t_go2");
        }
        if (i == 3) {
            tip.SetSprite("t_go3");
        }

        this.transform.localScale = new Vector3(1, 1, 1);
        menu.transform.localScale = new Vector3(0, 0, 0);
        iTween.ScaleTo(menu, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5, "easeType", iTween.EaseType.easeOutBack));

    }
}
