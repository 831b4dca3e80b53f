// Small replacement for the NGUI toolkit's widgets (UIWidget, UILabel, UISprite, UITexture, UIAtlas, UIFont,
// UIPanel, UIRoot, UIAnchor, UIViewport): they keep what is set on them (text, sprite, colour, size); nothing
// is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth;

	public virtual Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public virtual int width { get { return mWidth; } set { mWidth = value; } }
	public virtual int height { get { return mHeight; } set { mHeight = value; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
	public virtual Texture mainTexture { get; set; }
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	[SerializeField] string mText = string.Empty;

	public System.Action eventOnWidthChanged;

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? string.Empty;
			if (overflowMethod == Overflow.ResizeFreely) width = Mathf.RoundToInt(printedSize.x);
		}
	}

	public override int width
	{
		get { return base.width; }
		set
		{
			if (base.width == value) return;
			base.width = value;
			if (eventOnWidthChanged != null) eventOnWidthChanged();
		}
	}
	public UIFont bitmapFont { get; set; }
	public int fontSize { get; set; } = 16;
	public bool supportEncoding { get; set; } = true;
	public UIFont.SymbolStyle symbolStyle { get; set; }
	public int maxLineCount { get; set; }
	public Overflow overflowMethod { get; set; }

	/// <summary>The printed size: each character is half of the font size wide, one line a font size high.</summary>
	public Vector2 printedSize
	{
		get
		{
			string[] lines = text.Split('\n');
			return new Vector2(lines.Max(l => l.Length) * fontSize * 0.5f, lines.Length * fontSize);
		}
	}
}

public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled }

	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
	public Type type { get; set; }
	public float fillAmount { get; set; } = 1f;
	public override Texture mainTexture { get { return atlas == null ? null : atlas.texture; } set { } }
}

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;

	public override Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public class UIAtlas : MonoBehaviour
{
	[System.Serializable]
	public class Sprite
	{
		public string name = "Unity Bug";
		public Rect outer = new Rect(0f, 0f, 1f, 1f);
		public int width { get { return Mathf.RoundToInt(outer.width); } }
		public int height { get { return Mathf.RoundToInt(outer.height); } }
	}

	[SerializeField] List<Sprite> sprites = new List<Sprite>();

	public Texture texture { get; set; }

	public Sprite GetSprite(string name) { return sprites.FirstOrDefault(s => s.name == name); }
}

public class UIFont : MonoBehaviour
{
	public enum SymbolStyle { None, Uncolored, Colored }

	/// <summary>Breaks the text into lines that fit the width (each character half of the font size wide); false when it does not all fit.</summary>
	public bool WrapText(string text, int fontSize, out string finalText, int width, int height, int maxLines, bool encoding, SymbolStyle symbolStyle)
	{
		int perLine = Mathf.Max(1, Mathf.FloorToInt(width / (fontSize * 0.5f)));
		int lineLimit = Mathf.Max(1, height / Mathf.Max(1, fontSize));
		if (maxLines > 0) lineLimit = Mathf.Min(lineLimit, maxLines);
		List<string> lines = new List<string>();
		foreach (string paragraph in (text ?? string.Empty).Split('\n'))
		{
			for (int i = 0; i == 0 || i < paragraph.Length; i += perLine) lines.Add(paragraph.Substring(i, Mathf.Min(perLine, paragraph.Length - i)));
		}
		bool fits = lines.Count <= lineLimit;
		finalText = string.Join("\n", lines.Take(lineLimit));
		return fits;
	}
}

public class UIPanel : MonoBehaviour
{
	[SerializeField] float mAlpha = 1f;

	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public Vector4 clipRange { get; set; }
	public bool widgetsAreStatic { get; set; }
}

public class UIRoot : MonoBehaviour
{
	public enum Scaling { PixelPerfect, FixedSize, FixedSizeOnMobiles }

	public Scaling scalingStyle = Scaling.PixelPerfect;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;

	public int activeHeight
	{
		get
		{
			if (scalingStyle == Scaling.FixedSize) return manualHeight;
			return Mathf.Clamp(Screen.height, minimumHeight, maximumHeight);
		}
	}
}

public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public Vector2 pixelOffset = Vector2.zero;
}

public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
}
