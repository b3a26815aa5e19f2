using UnityEngine;

/// <summary>
/// Win menu, hidden at Start by shrinking it to zero scale; it pops in when the last target is
/// over.
/// </summary>
public class WinMenu : MonoBehaviour {
    public GameObject menu;
    public tk2dButton levelSelectButton;
    public tk2dButton reTryButton;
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

    /// <summary>
    /// Only the first call does anything; later calls return at once.
    /// </summary>
    public void Show() {
        if (isShow) {
            return;
        }
        isShow = true;
        SoundEffect.PlayEffect("ps_Win");
        GameData.isStop = true;

        GameObject.Find("GamePlane").GetComponent<plane>().Stop();

        this.transform.localScale = new Vector3(1, 1, 1);
        menu.transform.localScale = new Vector3(0, 0, 0);
        iTween.ScaleTo(menu, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5, "easeType", iTween.EaseType.easeOutBack));
    }
}
