/*
 * Shows the plane's altitude as text each frame. The plane's y position is negated and scaled,
 * colouring the text red when that value is positive. ReturnNumber builds coloured number labels
 * under numberParent from a prefab.
 */
using UnityEngine;
using System.Collections;

public class HightGraduation : MonoBehaviour {
    public tk2dTextMesh speedValueText; //高度显示文本

    public GameObject numberParent;
    public GameObject numberMesh;

    //个坐标系间的比例
    //游戏坐标系：单位个体最小1
    public float gameToWorldScale= 1f;

    //高度真实值要转化为显示的值
    public float showValueScale = 1f;

    //转化速率
    public float changeSpeed = 100f;

    public float upRage = 130;
    public float downRage = -109;

    public float upMax = 137f;
    public float downMax = -109f;

    ArrayList numbers = new ArrayList();

    Vector3 targetPoint;
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        
        targetPoint.y = -gameToWorldScale *GameObject.Find("GamePlane").transform.position.y;
        // With a positive gameToWorldScale, a positive value means the plane is below y 0, shown
        // in red. For example, y 12.7 with both scales at 1 gives -12.7, which is shown in white
        // as "12" after the absolute value is truncated.
        if (targetPoint.y > 0) {
            speedValueText.color = new Color(1, 0, 0, 1);
        } else {
            speedValueText.color = new Color(1, 1, 1, 1);
        }
        speedValueText.text = ((int)Mathf.Abs(targetPoint.y*showValueScale)).ToString();

        speedValueText.Commit();
    }


    tk2dTextMesh ReturnNumber(string num, Vector3 localpoint) {
       tk2dTextMesh number= ((GameObject)Instantiate(numberMesh)).GetComponent<tk2dTextMesh>();
        number.gameObject.transform.parent = numberParent.transform;
        // num must parse as an integer or int.Parse throws; negatives are red, zero and positives
        // green.
        if (int.Parse (num)<0) {
            number.color = new Color(1,0,0,1);
        } else {
            number.color = new Color(0, 1, 0, 1);
        }
        number.text = num;
        number.Commit();
        number.gameObject.transform.localPosition = localpoint;
        return number;
    }
}
