// Stand-in for NGUI, a bought Unity add-on: only the members that the game's scripts call.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIButton : MonoBehaviour { }

public class UIPanel : MonoBehaviour
{
	public Rect rect;

	public void SetRect(float x, float y, float width, float height)
	{
		rect = new Rect(x, y, width, height);
	}
}
