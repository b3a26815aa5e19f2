// Stand-in for the NGUI plug-in: a tap that ends on the object's collider, as the camera above it
// sees it, sends that object OnClick; UITexture holds its texture.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	int finger = -1;

	bool Hit(Vector2 screen)
	{
		BoxCollider box = GetComponent<BoxCollider>();
		return box != null && box.HitOnScreen(Camera.Above(transform), screen);
	}

	void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if (finger == -1 && touch.phase == TouchPhase.Began && Hit(touch.position)) finger = touch.fingerId;
			else if (touch.fingerId == finger && touch.phase == TouchPhase.Ended)
			{
				finger = -1;
				if (Hit(touch.position)) gameObject.SendMessage("OnClick", null);
			}
		}
	}
}

public class UIButton : UIButtonColor { }

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

public class EventDelegate { }
