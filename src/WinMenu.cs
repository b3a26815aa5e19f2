using UnityEngine;

/// <summary>
/// Win menu: hidden at Start and with retry and level-select buttons, as GameOverMenu; it pops in
/// when the last target is over.
/// </summary>
public class WinMenu : GameOverMenu {
    bool isWin = false;

    /// <summary>
    /// Only the first call does anything; later calls return at once.
    /// </summary>
    public void Show() {
        if (isWin) {
            return;
        }
        isWin = true;
        SoundEffect.PlayEffect("ps_Win");
        GameData.isStop = true;

        GameObject.Find("GamePlane").GetComponent<plane>().Stop();

        this.transform.localScale = new Vector3(1, 1, 1);
        menu.transform.localScale = new Vector3(0, 0, 0);
        iTween.ScaleTo(menu, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5, "easeType", iTween.EaseType.easeOutBack));
    }
}
