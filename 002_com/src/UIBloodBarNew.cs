/*
 * A health-bar widget that queues health updates and applies them one per frame. It draws a
 * foreground sprite for the current bar layer, a background sprite for the next layer, and a
 * separate shield slider. SetValue pushes two floats and three label strings per update and marks
 * the bar dirty. While the bar is dirty, Update calls ForceUpdate, which dequeues the oldest entry
 * through GetValue, sets value and lastValue, writes the labels and redraws the foreground through
 * ChangeForeground. The queue holds at most MaxQueueLength entries, and a rising value clears it
 * and redraws at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("NGUI/Interaction/NGUI Blood Bar"), ExecuteInEditMode]
public class UIBloodBarNew : UIWidgetContainer
{
	//工会战相关作用label
	public UILabel nameLabel;
	public UILabel percentLabel;
	public UILabel CountLabel;
	public UILabel LvlLabel;

	public static UIBloodBarNew current;

	public delegate void OnDragFinished();
	public OnDragFinished onDragFinished;		// Deprecated functionality. Use EventDelegate instead.

	/// <summary>
	/// Position of the thumb used to drag the slider.
	/// </summary>

	public UISprite thumb;

	/// <summary>
	/// Background and Foreground widgets.
	/// </summary>

	public UISprite mBG;
	public UISprite mFG;

	private UISlider shieldBar;						//护盾血条
	private GameObject flashShieldBar;				//护盾闪光特效
	/// <summary>
	/// Direction of the slider's fill.
	/// </summary>

	public enum FillDirection
	{
		LeftToRight,
		RightToLeft,
		BottomToTop,
		TopToBottom,
	}

	[HideInInspector][SerializeField] protected FillDirection mFill = FillDirection.LeftToRight;

	/// <summary>
	/// Current slider value is a normalized value between 0 and 1.
	/// </summary>

	[HideInInspector][SerializeField] protected float mValue = 1f;

	protected Transform mTrans;
	private float mLastValue;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	protected float mOffset = 0;

	/// <summary>
	/// Sprite used for the foreground. Necessary for the slider to work correctly.
	/// </summary>
	protected UISprite mSprite;

	/// <summary>
	/// Camera used to draw the UI.
	/// </summary>

	protected Camera mCam;


	// Indicates if the slider needs an update of visible properties.
	protected bool mIsDirty = false;
	// Internal value for tween animation
	private TweenAlpha tween;
	// Internal value for tween animation
	private float mEndAlpha = 0.3f;
	// Internal value for tween animation
	private float mDuration = 0.25f;
	// Number of steps if used
	public int numberOfSteps;
	//队列数据集合
	public int MaxQueueLength = 1;
	/// <summary>
	/// Parallel queues: each update adds two floats (current, last) to valueList and three strings
	/// (name, percent, level) to strList, so valueList.size / 2 is the entry count. SetValue and
	/// GetValue remove items in those same pairs and triples to keep the two lists aligned.
	/// </summary>
	private BetterList<float> valueList = new BetterList<float>();
	private BetterList<string> strList= new BetterList<string>();
	private static readonly Color BossHpColor0 = new Color(0.39215687f,0.39215687f,0.39215687f,1f);
	private static readonly Color BossHpColor1 = new Color(0.20392157f,0.85490197f,0.11764706f,1f);
	private static readonly Color BossHpColor2 = new Color(0.20392157f,0.11764706f,0.85490197f,1);
	private static readonly Color BossHpColor3 = new Color(0.7529412f,0.11764706f,0.85490197f,1);
	private static readonly Color BossHpColor4 = new Color(0.84705883f,0.39215687f,0.09803922f,1);
	private static readonly Color BossHpColor5 = new Color(0.5529412f,0.10980392f,0.10980392f,1);
	//血条图片数量，子类会根据这个值来计算需要现实的血条sprite name
	public int hpPicCount=6;

	/// <summary>
	/// Cached transform.
	/// </summary>

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	/// <summary>
	/// Cached camera reference.
	/// </summary>

	public Camera cachedCamera { get { if (mCam == null) mCam = NGUITools.FindCameraForLayer(gameObject.layer); return mCam; } }

	/// <summary>
	/// Foreground widget.
	/// </summary>

	public UISprite foregroundWidget
	{
		get
		{
			return mFG;
		}
		set
		{
			if (mFG != value)
			{
				mFG = value;
				mIsDirty = true;
			}
		}
	}

	/// <summary>
	/// Background widget.
	/// </summary>

	public UISprite backgroundWidget
	{
		get
		{
			return mBG;
		}
		set
		{
			if (mBG != value)
			{
				mBG = value;
				mIsDirty = true;
			}
		}
	}

	/// <summary>
	/// Copies labels, sprites, the queue length and the step count from a UIBloodBar. The shield
	/// fields and the queues are not copied; Awake looks up the shield objects instead.
	/// </summary>
	public void init(UIBloodBar paret)
	{
		nameLabel = paret.nameLabel;
		percentLabel = paret.percentLabel;
		CountLabel = paret.CountLabel;
		LvlLabel = paret.LvlLabel;
		thumb = paret.thumb;
		mBG = paret.mBG;
		mFG = paret.mFG;
		MaxQueueLength = paret.MaxQueueLength;
		numberOfSteps = paret.numberOfSteps;
	}

	public float endAlpha
	{
		get
		{
			return mEndAlpha;
		}
		set
		{
			// Clamped to 0..1, so setting 1.5 stores 1.
			mEndAlpha = Mathf.Clamp01(value);
		}
	}

	public float duration
	{
		get
		{
			return mDuration;
		}
		set
		{
			// Also clamped to 0..1, so any value above 1 becomes 1.
			mDuration = Mathf.Clamp01(value);
		}
	}

	/// <summary>
	/// Slider's fill direction.
	/// </summary>

	public FillDirection fillDirection
	{
		get
		{
			return mFill;
		}
		set
		{
			if (mFill != value)
			{
				mFill = value;
				mIsDirty = true;
				// Outside play mode the redraw is forced here rather than waiting for Update.
				if (!Application.isPlaying) ForceUpdate();
			}
		}
	}
	/// <summary>
	/// 设置 护盾
	/// </summary>
	public void SetShieldBarValue(int CurShielDef, int MaxShielDef)
	{
		// Returns early when shieldBar is null. The flash is hidden first. The bar is shown only
		// for a positive max, the zero check avoids a division by zero, and the flash turns on
		// once the shield is used up. Example: 30 of 120 gives 0.25 with no flash; 0 of 120 gives
		// 0 and shows the flash.
		if (shieldBar == null)
			return;
		flashShieldBar.SetActive(false);
		shieldBar.gameObject.SetActive(MaxShielDef > 0);
		if (MaxShielDef == 0)
			return;
		shieldBar.value = CurShielDef / (float)MaxShielDef;
		flashShieldBar.SetActive(CurShielDef == 0);
		
	}

	/// <summary>
	/// 设置血条
	/// </summary>
	/// <param name="name">谁</param>
	/// <param name="percent">百分比</param>
	/// <param name="currentValue">当前值</param>
	/// <param name="lastValue">上一次值</param>
	/// <param name="leftCount">剩余血条</param>
	public void SetValue(string name, string percent, float currentValue, float lastValue, int leftCount, int lvl, int CurShielDef, int MaxShielDef)
	{
		SetShieldBarValue(CurShielDef, MaxShielDef);
		int count = this.valueList.size / 2;
		bool isOverLay = false;
		// When the queue is full, the oldest entry (two floats, three strings) is dropped before
		// the new one is added; with the default MaxQueueLength of 1, each call replaces any
		// pending entry.
		if (count >= this.MaxQueueLength)
		{
			this.valueList.RemoveAt(0);
			this.valueList.RemoveAt(0);
			this.strList.RemoveAt(0);
			this.strList.RemoveAt(0);
			this.strList.RemoveAt(0);
		}
		// A current value above the last one discards every pending entry and, further down,
		// forces an immediate redraw, so stale queued values don't play after it.
		if(currentValue > lastValue)
		{
			this.valueList.Clear();
			this.strList.Clear();
			isOverLay = true;
		}
		this.valueList.Add(currentValue);
		this.valueList.Add(lastValue);
		this.strList.Add(name);
		this.strList.Add(percent);
		this.strList.Add("Lv "+lvl);
		this.CountLabel.text = "x" + leftCount;
		// The foreground sprite is chosen by leftCount modulo hpPicCount, and the background uses
		// the previous index, wrapping to the last picture. With hpPicCount 6: leftCount 7 gives
		// hp2 over hp1, leftCount 6 gives hp1 over hp6 (-1 + 6 = 5), and leftCount 1 gives hp2
		// with the background hidden.
		int ForegoundLeftCount = leftCount % hpPicCount;
		int BGLeftCount = ForegoundLeftCount - 1;
		if (BGLeftCount < 0 && leftCount > 1)
		{
			BGLeftCount += hpPicCount;
		}
		foregroundWidget.spriteName = "hp" + (ForegoundLeftCount + 1);
		backgroundWidget.spriteName = "hp" + (BGLeftCount + 1);
		backgroundWidget.enabled = leftCount > 1;
		
		if (!mIsDirty)
		{
			mIsDirty = true;
		}
		if(isOverLay)
		{
			this.ForceUpdate();//需要立马更新 叠加的血格数等，不然象鲁班大师会有问题
		}
	}

	/// <summary>
	/// 出队 最先进队的先出队
	/// </summary>
	private void GetValue()
	{
		// Clears the dirty flag, then reads the oldest pair: index 1 becomes lastValue and index 0
		// becomes value, both clamped by their setters, and value may fire onChange. The queue
		// must be non-empty here, which ForceUpdate checks. percentLabel and LvlLabel must be set,
		// but nameLabel may be null.
		this.mIsDirty = false;
		this.lastValue = this.valueList[1];
		this.value = this.valueList[0];
		this.valueList.RemoveAt(0);
		this.valueList.RemoveAt(0);
		if (this.nameLabel != null) this.nameLabel.text = this.strList[0];
		this.percentLabel.text = this.strList[1];
		this.LvlLabel.text = this.strList[2];
		this.strList.RemoveAt(0);
		this.strList.RemoveAt(0);
		this.strList.RemoveAt(0);
	}
	/// <summary>
	/// Previous value of the slider.
	/// </summary>

	public float lastValue
	{
		get
		{
			return mLastValue;
		}
		set
		{
			value = Mathf.Clamp01(value);
			mLastValue = value;
		}
	}
	/// <summary>
	/// Value of the slider.
	/// </summary>
	public float value
	{
		get
		{
			// With more than one step, the value snaps to the nearest step. Example: numberOfSteps
			// 5 and mValue 0.3 give round(0.3 × 4) = 1, so 1 / 4 = 0.25.
			if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return mValue;
			
		}
		set
		{
			// Clamps to 0..1 and returns without notifying when the value is unchanged. Otherwise
			// it runs the onChange delegates, with current pointing at this bar only while they
			// run.
			float val = Mathf.Clamp01(value);
			if (mValue == val) return;
			mValue = val;
			 
			if (EventDelegate.IsValid(onChange))
			{
				current = this;
				EventDelegate.Execute(onChange);
				current = null;
			}
			
		}
	}

	/// <summary>
	/// Alpha value of the slider.
	/// </summary>

	public float alpha
	{
		get
		{
			if (mFG != null) return mFG.alpha;
			if (mBG != null) return mBG.alpha;
			return 1f;
		}
		set
		{
			// Each widget's collider is enabled only while its alpha is above 0.001, so a fully
			// faded bar stops receiving collider hits.
			if (mFG != null)
			{
				mFG.alpha = value;
				if (mFG.collider != null) mFG.collider.enabled = (mFG.alpha > 0.001f);
			}

			if (mBG != null)
			{
				mBG.alpha = value;
				if (mBG.collider != null) mBG.collider.enabled = (mBG.alpha > 0.001f);
			}

			if (thumb != null)
			{
				UIWidget widget = thumb.GetComponent<UIWidget>();

				if (widget != null)
				{
					widget.alpha = value;
					if (widget.collider != null) widget.collider.enabled = (widget.alpha > 0.001f);
				}
			}
		}
	}

	/// <summary>
	/// Whether the slider is oriented horizontally or vertically.
	/// </summary>

	protected bool isHorizontal { get {  return (mFill == FillDirection.LeftToRight || mFill == FillDirection.RightToLeft); } }

	/// <summary>
	/// Whether the slider fill will be inverted.
	/// </summary>

	protected bool isInverted { get { return (mFill == FillDirection.RightToLeft || mFill == FillDirection.TopToBottom); } }

	private void Awake()
	{
		// The shield slider and its flash are looked up once by child path; SetShieldBarValue
		// depends on them.
		shieldBar = gameObject.transform.FindChild("sld_hp2").GetComponent<UISlider>();
		flashShieldBar = gameObject.transform.FindChild("sld_hp2/flash").gameObject;
	}
	protected void Start()
	{
		// Upgrade and OnStart are empty hooks for subclasses: Upgrade runs first, and OnStart runs
		// only in play mode after mFG is checked. The thumb gets a TweenAlpha and is hidden.
		// Without a foreground the component disables itself in play mode; otherwise onChange
		// fires once before the first ForceUpdate.
		Upgrade();
		tween = NGUITools.AddMissingComponent<TweenAlpha>(thumb.gameObject);

		mSprite = mFG;
		thumb.gameObject.SetActive(false);

		if (Application.isPlaying)
		{
			if (mFG == null)
			{
				enabled = false;
				return;
			}

			if (mBG != null) mBG.autoResizeBoxCollider = true;
			OnStart();

			if (onChange != null)
			{
				current = this;
				EventDelegate.Execute(onChange);
				current = null;
			}
		}
		ForceUpdate();
	}

	protected virtual void Upgrade() { }
	protected virtual void OnStart() { }
	protected void Update()
	{
		// One queued entry is applied per frame while the dirty flag stays set.
		if (mIsDirty) ForceUpdate();
	}

	/// <summary>
	///   逐步减少动画，只能是往1递减，叠加后，从后面重新计算
	/// </summary>
	public virtual void ForceUpdate()
	{
		// With nothing queued there is nothing to draw; otherwise one entry is dequeued. The
		// foreground is redrawn only when thumb exists along with mFG or mBG, and in that case the
		// dirty flag stays set while entries remain, so the next Update applies the next one.
		if (valueList.size == 0)
		{
			return;
		}
		GetValue();
		
		if (thumb != null && (mFG != null || mBG != null))
		{
			Vector3[] fgCorners = (mFG != null) ? mFG.worldCorners : mBG.worldCorners;

			if (isHorizontal)
			{
				Vector3 l = Vector3.Lerp(fgCorners[0], fgCorners[1], 0.5f);
				Vector3 r = Vector3.Lerp(fgCorners[2], fgCorners[3], 0.5f);
			}
			else
			{
				Vector3 b = Vector3.Lerp(fgCorners[0], fgCorners[3], 0.5f);
				Vector3 t = Vector3.Lerp(fgCorners[1], fgCorners[2], 0.5f);
			}
			ChangeForeground(value);
			if (valueList.size != 0)
			{
				mIsDirty = true;
			}
			else
			{
				mIsDirty = false;
			}

		}
	}


	/// <summary>
	/// 根据血量值，重新绘制 前景前景
	/// </summary>
	/// <param name="value"></param>
	private void ChangeForeground(float value)
	{
		// Filled sprites are drawn through fillAmount and invert. Other sprites are drawn through
		// drawRegion, whose components are the left, bottom, right and top fractions. Example:
		// horizontal and inverted with value 0.4 draws (0.6, 0, 1, 1), the right 40%. The
		// foreground object is reactivated here if an earlier call hid it.
		if (mFG != null)
		{
			if (!mFG.gameObject.activeInHierarchy)
			{
				mFG.gameObject.SetActive(true);
			}
			if (isHorizontal)
			{
				if (mSprite != null && mSprite.type == UISprite.Type.Filled)
				{
					mSprite.fillDirection = UISprite.FillDirection.Horizontal;

					mSprite.invert = isInverted;
					mSprite.fillAmount = value;
				}
				else
				{
					mFG.drawRegion = isInverted ? new Vector4(1f - value, 0f, 1f, 1f) : new Vector4(0f, 0f, value, 1f);
				}
			}
			else if (mSprite != null && mSprite.type == UISprite.Type.Filled)
			{
				mSprite.fillDirection = UISprite.FillDirection.Vertical;
				mSprite.invert = isInverted;
				mSprite.fillAmount = value;
			}
			else
			{
				mFG.drawRegion = isInverted ? new Vector4(0f, 1f - value, 1f, 1f) : new Vector4(0f, 0f, 1f, value);
			}
			// A value below 0.0001 hides the foreground object entirely, so an empty bar shows no
			// sliver.
			if (value < 0.0001f)
			{
				mFG.gameObject.SetActive(false);
			}
		}
	}

	private void SetThumbDrawRegion(float offset)
	{
		// Applies the same fill logic as ChangeForeground to the thumb using the given offset. The
		// last line then sets drawRegion to a left-aligned (0, 0, offset, 1), whichever direction
		// branch ran.
		if (isHorizontal)
		{
			if (thumb != null && thumb.type == UISprite.Type.Filled)
			{
				thumb.fillDirection = UISprite.FillDirection.Horizontal;
				thumb.invert = isInverted;
				thumb.fillAmount = offset;
			}
			else
			{
				thumb.drawRegion = isInverted ? new Vector4(1f - offset, 0f, 1f, 1f) : new Vector4(0f, 0f, offset, 1f);

			}
		}
		else if (thumb != null && thumb.type == UISprite.Type.Filled)
		{
			thumb.fillDirection = UISprite.FillDirection.Vertical;
			thumb.invert = isInverted;
			thumb.fillAmount = offset;

		}
		else
		{
			thumb.drawRegion = isInverted ? new Vector4(0f, 1f - offset, 1f, 1f) : new Vector4(0f, 0f, 1f, offset);

		}
		thumb.drawRegion = new Vector4(0f,0f,offset, 1f);
	}

	protected void SetThumbPosition(Vector3 worldPos)
	{

	}

	/// <summary>
	/// 清除队列
	/// </summary>
	public void Clear()
	{
		// Drops all pending entries without redrawing; the bar keeps its current value until the
		// next SetValue.
		this.valueList.Clear();
		this.strList.Clear();
	}
}
