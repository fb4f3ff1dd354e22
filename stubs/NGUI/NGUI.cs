// Stand-in for NGUI (the UI toolkit the scenes are built with): widgets that keep their values.
// A label's new text is printed when the label is on screen, as a user would see it change.
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public float alpha { get; set; } = 1f;
}

public class UIWidget : UIRect
{
	public Color color { get; set; } = new Color (1, 1, 1, 1);
	public int width { get; private set; }
	public int height { get; private set; }
	public void SetDimensions (int w, int h) { width = w; height = h; }
}

public class UILabel : UIWidget
{
	string _text = string.Empty;
	public FontStyle fontStyle { get; set; }

	public string text
	{
		get { return _text; }
		set
		{
			if (value == _text) return;
			_text = value;
			if (gameObject != null && gameObject.activeInHierarchy) Host.Log ("[label] " + transform.Path () + ": " + value);
		}
	}
}

public class UISprite : UIWidget
{
	public UIAtlas atlas { get; set; }
	public string spriteName { get; set; }
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D { get; set; }
}

public class UIAtlas : MonoBehaviour { }

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 640;
}

// A text box: the start's "type Class.field text" sets its value.
public class UIInput : UIWidget
{
	public string value { get; set; } = string.Empty;
}

public class UIGrid : UIWidget
{
	public void Reposition () { }
}

public class UIPanel : UIRect { }

public class UIProgressBar : UIWidget
{
	public float value { get; set; }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UIProgressBar { }

public class UIScrollView : UIWidget
{
	public void UpdatePosition () { }
}
