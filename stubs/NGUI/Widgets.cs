// Stand-in for NGUI: widgets (UIWidget, UISprite, UILabel, UITexture).
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = new Color(1f, 1f, 1f, 1f);

	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}

	// NGUI 2.x: a widget's pixel size is its local scale.
	public virtual void MakePixelPerfect() { }

	protected void SetPixelSize(int w, int h)
	{
		transform.localScale = new Vector3(w, h, 1f);
	}
}

/// <summary>
/// MakePixelPerfect leaves a sprite's scale unchanged in this stub, unlike NGUI, which sizes the
/// sprite to its atlas image.
/// </summary>
public class UISprite : UIWidget
{
	[SerializeField] float mFillAmount = 1f;
	[SerializeField] string mSpriteName;

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}

	public override void MakePixelPerfect()
	{
		Texture tex = mainTexture;
		if (tex != null) SetPixelSize(tex.width, tex.height);
	}
}
