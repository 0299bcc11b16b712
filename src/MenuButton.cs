/*
 * A GUITexture button that swaps its texture for the up, over, down and disabled states and raises
 * OnClick when a press is released. Unity mouse messages and touch polling in Update feed the same
 * MouseDown and MouseUp steps when consolidateTouchEvents is true, and isEnabled blocks both
 * paths.
 */
using System;
using UnityEngine;

public class MenuButton : MonoBehaviour
{
	public Camera camera;

	public Texture2D upMaterial;

	public Texture2D overMaterial;

	public Texture2D downMaterial;

	public Texture2D disableMaterial;

	protected bool _isOver;

	protected bool _isDown;

	protected bool isTouchDown;

	protected bool isTouchOutside;

	public bool isEnabled = true;

	public bool consolidateTouchEvents = true;

	public event EventHandler OnClick;

	public bool IsEnabled
	{
		get
		{
			return this.isEnabled;
		}
		set
		{
			// Disabling clears the hover and press state, so a re-enabled button shows its up
			// texture until the pointer acts again.
			this.isEnabled = value;
			if(!isEnabled)
			{
				_isOver = false;
				_isDown = false;
			}
			this.Refresh();
		}
	}

	private void OnMouseEnter()
	{
		if(!isEnabled)
		{
			return;
		}
		this.MouseEnter();
	}

	private void OnMouseExit()
	{
		if(!isEnabled)
		{
			return;
		}
		this.MouseExit();
	}

	private void OnMouseDown()
	{
		if(!isEnabled)
		{
			return;
		}
		this.MouseDown();
	}

	private void OnMouseUp()
	{
		if(!isEnabled)
		{
			return;
		}
		this.MouseUp();
	}

	protected void MouseEnter()
	{
		this._isOver = true;
		this.Refresh();
	}

	protected void MouseExit()
	{
		this._isOver = false;
		this.Refresh();
	}

	protected void MouseDown()
	{
		this._isDown = true;
		this.Refresh();
	}

	/// <summary>
	/// A release always calls Click, wherever the pointer is; Click itself tests isEnabled and
	/// whether OnClick has subscribers.
	/// </summary>
	protected void MouseUp()
	{
		this._isDown = false;
		this.Refresh();
		this.Click();
	}

	protected void Click()
	{
		if(isEnabled && this.OnClick != null)
		{
			this.OnClick(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Down takes priority over hover, so over and down together give downMaterial. When disabled,
	/// disableMaterial is used, falling back to upMaterial. A missing texture or GUITexture leaves
	/// the current texture in place.
	/// </summary>
	public virtual void Refresh()
	{
		if(isEnabled)
		{
			if(!this._isOver)
			{
				if(!this._isDown)
				{
					if(this.upMaterial != null && this.guiTexture != null)
					{
						this.guiTexture.texture = this.upMaterial;
					}
				}
				else if(this.downMaterial != null && this.guiTexture != null)
				{
					this.guiTexture.texture = this.downMaterial;
				}
			}
			else if(!this._isDown)
			{
				if(this.overMaterial != null && this.guiTexture != null)
				{
					this.guiTexture.texture = this.overMaterial;
				}
			}
			else if(this.downMaterial != null && this.guiTexture != null)
			{
				this.guiTexture.texture = this.downMaterial;
			}
		}
		else if(this.disableMaterial != null)
		{
			if(this.guiTexture != null)
			{
				this.guiTexture.texture = this.disableMaterial;
			}
		}
		else if(this.upMaterial != null && this.guiTexture != null)
		{
			this.guiTexture.texture = this.upMaterial;
		}
	}

	protected void Start()
	{

	}

	protected void Update()
	{
		// A touch counts as a press only in the frame its hit test first runs. If that test at
		// Input.mousePosition misses, isTouchOutside stays set until all touches end, so sliding
		// onto the button does not press it.
		if(Input.touchCount > 0)
		{
			if(!this.isTouchDown && !this.isTouchOutside)
			{
				if(this.guiTexture.HitTest(Input.mousePosition))
				{
					this.isTouchDown = true;
					this.OnTouchDown(this, EventArgs.Empty);
					if(this.consolidateTouchEvents)
					{
						this.OnMouseDown();
					}
				}
				else
				{
					this.isTouchOutside = true;
				}
			}
		}
		else
		{
			if(this.isTouchDown)
			{
				this.isTouchDown = false;
				this.OnTouchUp(this, EventArgs.Empty);
				if(this.consolidateTouchEvents)
				{
					this.OnMouseUp();
				}
			}
			this.isTouchOutside = false;
		}
	}

	protected virtual void OnTouchDown(object sender, EventArgs e)
	{

	}

	protected virtual void OnTouchUp(object sender, EventArgs e)
	{
		
	}
}
