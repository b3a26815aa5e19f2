// Stand-in for the 2D Toolkit plug-in: buttons driven by touches, sprites, text meshes and clipped
// sprites, with the members the game uses. Nothing is drawn; the fields hold what would show.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);
	public event ButtonHandlerDelegate ButtonDownEvent;
	public event ButtonHandlerDelegate ButtonUpEvent;
	public event ButtonHandlerDelegate ButtonPressedEvent;
	public Camera viewCamera;
	/// <summary>The fingerId of the touch that holds the button, else -1.</summary>
	public int finID = -1;

	void Start()
	{
		if (viewCamera == null) viewCamera = Camera.Above(transform);
	}

	bool Hit(Vector2 screen)
	{
		BoxCollider box = GetComponent<BoxCollider>();
		return box != null && box.HitOnScreen(viewCamera, screen);
	}

	// After the frame's Updates, as the plug-in's own press handling runs.
	void LateUpdate()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if (finID == -1 && touch.phase == TouchPhase.Began && Hit(touch.position))
			{
				finID = touch.fingerId;
				if (ButtonDownEvent != null) ButtonDownEvent(this);
			}
			else if (touch.fingerId == finID && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
			{
				finID = -1;
				if (ButtonUpEvent != null) ButtonUpEvent(this);
				if (touch.phase == TouchPhase.Ended && Hit(touch.position) && ButtonPressedEvent != null) ButtonPressedEvent(this);
			}
		}
	}
}

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class tk2dSprite : tk2dBaseSprite
{
	public string spriteName;
	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dClippedSprite : tk2dBaseSprite
{
	public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public void Commit() { }
}
