// Stand-in for NGUI, the UI kit that the panels are built with: the widgets, tweens and NGUITools.AddChild that the scripts call.
// Widgets hold their state and draw nothing; a tween's PlayForward enables it, and no tween moves anything.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	float fill = 1f;

	public float alpha { get { return color.a; } set { color.a = value; } }
	public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
}

public class UITexture : UIWidget {
	public Texture mainTexture;

	public void MakePixelPerfect(){
	}
}

public class UI2DSprite : UIWidget {
	public Sprite sprite2D;
}

public class UI2DSpriteAnimation : MonoBehaviour {
	public Sprite[] frames;
}

public class UIPanel : MonoBehaviour {
	public float width = 1280f;
	public float height = 720f;
}

public class UIButton : MonoBehaviour {
	public bool isEnabled = true;
}

public class UITweener : MonoBehaviour {
	public void PlayForward(){
		enabled = true;
	}
}

public class TweenPosition : UITweener {
}

public class TweenRotation : UITweener {
}

public class TweenScale : UITweener {
}

public class TweenAlpha : UITweener {
}

public class TweenColor : UITweener {
	public Color to;
}

public static class NGUITools {
	public static GameObject AddChild(GameObject parent, GameObject prefab){
		GameObject child = Object.Instantiate(prefab);
		child.transform.parent = parent.transform;
		return child;
	}
}
