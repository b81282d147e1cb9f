// Stand-in for NGUI: the four widgets the scripts use, with the members they call. A click
// reaches a widget as NGUI's "OnClick" message; the buttons' onClick and the toggles' onChange
// hold the handlers, and UIButton.current / UIToggle.current name the sender while they run.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text { get; set; }
	public bool applyGradient { get; set; } = true;
}

public class UI2DSprite : MonoBehaviour
{
	public Sprite sprite2D { get; set; }
	public Shader shader { get; set; }
}

public class UIButton : MonoBehaviour
{
	public static UIButton current;
	public List<Action> onClick = new List<Action>();
	public Sprite pressedSprite2D;
	public Sprite disabledSprite2D;
	Sprite mNormalSprite2D;

	/// <summary>Also shown on the button's UI2DSprite.</summary>
	public Sprite normalSprite2D
	{
		get { return mNormalSprite2D; }
		set
		{
			mNormalSprite2D = value;
			UI2DSprite sprite = GetComponent<UI2DSprite>();
			if (sprite != null) sprite.sprite2D = value;
		}
	}

	void OnClick()
	{
		if (!enabled) return;
		current = this;
		foreach (Action handler in onClick) handler();
		current = null;
	}
}

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	public List<Action> onChange = new List<Action>();
	/// <summary>Toggles of one group other than 0 are radio buttons: one is on at a time.</summary>
	public int group;
	public bool startsActive;
	bool mValue;

	public bool value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			if (value && group != 0)
			{
				foreach (UIToggle other in FindObjectsOfType<UIToggle>())
				{
					if (other != this && other.group == group) other.value = false;
				}
			}
			UIToggle previous = current;
			current = this;
			foreach (Action handler in onChange) handler();
			current = previous;
		}
	}

	void OnClick()
	{
		if (enabled) value = true;
	}
}
