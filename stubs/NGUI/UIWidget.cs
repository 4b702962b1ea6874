// Small stand-in of NGUI: UIWidget and the widgets the game uses (UILabel, UISprite, UITexture); they keep the values they are given.
using UnityEngine;

public class UIWidget : UIRect {
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
	public float aspectRatio = 1f;

	[SerializeField] Color mColor = Color.white;
	[SerializeField] int mWidth = 100;
	[SerializeField] int mHeight = 100;
	[SerializeField] int mDepth;
	[SerializeField] Pivot mPivot = Pivot.Center;

	public Color color { get { return mColor; } set { mColor = value; } }

	public override float alpha {
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}

	public int depth { get { return mDepth; } set { mDepth = value; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

	/// <summary>Width; with BasedOnHeight it follows the height, with BasedOnWidth the height follows it.</summary>
	public int width {
		get { return mWidth; }
		set {
			mWidth = (keepAspectRatio == AspectRatioSource.BasedOnHeight && aspectRatio != 0f) ? Mathf.RoundToInt(mHeight * aspectRatio) : value;
			if (keepAspectRatio == AspectRatioSource.BasedOnWidth && aspectRatio != 0f) mHeight = Mathf.RoundToInt(mWidth / aspectRatio);
		}
	}

	public int height {
		get { return mHeight; }
		set {
			mHeight = (keepAspectRatio == AspectRatioSource.BasedOnWidth && aspectRatio != 0f) ? Mathf.RoundToInt(mWidth / aspectRatio) : value;
			if (keepAspectRatio == AspectRatioSource.BasedOnHeight && aspectRatio != 0f) mWidth = Mathf.RoundToInt(mHeight * aspectRatio);
		}
	}

	/// <summary>Where the pivot sits inside the rect: 0 is left/bottom, 1 is right/top.</summary>
	internal Vector2 pivotOffset {
		get {
			int i = (int)mPivot;
			return new Vector2((i % 3) * 0.5f, 1f - (i / 3) * 0.5f);
		}
	}

	/// <summary>Corners in world space: bottom-left, top-left, top-right, bottom-right.</summary>
	public Vector3[] worldCorners {
		get {
			Vector2 po = pivotOffset;
			float x0 = -po.x * mWidth, y0 = -po.y * mHeight, x1 = x0 + mWidth, y1 = y0 + mHeight;
			Transform t = transform;
			return new Vector3[] {
				t.TransformPoint(new Vector3(x0, y0, 0f)), t.TransformPoint(new Vector3(x0, y1, 0f)),
				t.TransformPoint(new Vector3(x1, y1, 0f)), t.TransformPoint(new Vector3(x1, y0, 0f)),
			};
		}
	}

	/// <summary>Asks for a redraw; nothing is drawn here.</summary>
	public virtual void MarkAsChanged() {}
}

public class UILabel : UIWidget {
	[SerializeField] string mText = "";
	public string text { get { return mText; } set { mText = value ?? ""; } }
	public int fontSize = 16;
	public int maxLineCount;
}

public class UISprite : UIWidget {
	[field: SerializeField] public string spriteName { get; set; }
}

public class UITexture : UIWidget {
	[field: SerializeField] public Texture mainTexture { get; set; }
}
