// Small stand-in of NGUI: the input controls the game reads and writes (button, toggle, progress bar, slider, input, popup list); they keep their values.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour {
	public Color hover = Color.white;
	[field: SerializeField] public Color defaultColor { get; set; } = Color.white;
}

public class UIButton : UIButtonColor {
	bool mEnabled = true;

	/// <summary>Whether the button takes clicks; it also switches the button's collider, as NGUI does.</summary>
	public bool isEnabled {
		get { return enabled && mEnabled; }
		set {
			mEnabled = value;
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
		}
	}
}

public class UIToggle : MonoBehaviour {
	[field: SerializeField] public bool value { get; set; }
}

public class UIProgressBar : MonoBehaviour {
	[SerializeField] float mValue = 1f;

	[field: SerializeField] public UIWidget foregroundWidget { get; set; }
	[field: SerializeField] public UIWidget backgroundWidget { get; set; }

	public float value { get { return mValue; } set { mValue = Mathf.Clamp(value, 0f, 1f); } }

	/// <summary>The bar's alpha, held by its foreground and background widgets.</summary>
	public float alpha {
		get { return foregroundWidget != null ? foregroundWidget.alpha : 1f; }
		set {
			if (foregroundWidget != null) foregroundWidget.alpha = value;
			if (backgroundWidget != null) backgroundWidget.alpha = value;
		}
	}
}

public class UISlider : UIProgressBar {}

public class UIInput : MonoBehaviour {
	[field: SerializeField] public string value { get; set; } = "";
}

public class UIPopupList : MonoBehaviour {
	public List<string> items = new List<string>();
	[field: SerializeField] public string value { get; set; }
}
