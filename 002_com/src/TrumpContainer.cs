/*
 * Turns a button into a slot that shows one collectible item. initContainer finds or builds the
 * child sprites, hides the optional parts and wires a press helper. setTrumpId or setTrumpVO then
 * fill the slot, and setHpRate, selected, setEnabled and SetSpriteGray change its look.
 * setOtherActive is the one switch for which parts show, so an empty slot shows no icon, border,
 * level, stars or quality, only its drag hint. Whatever object is handed to the helper through
 * SetData is what a long press opens tips for, and releasing closes the tips view.
 */
using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.net;
using com.game.vo;
using Proto;
using UnityEngine;
using com.game;
using com.game.module.fight.vo;
using com.game.Public.UICommon;
using com.game.module.test;
using Com.Game.Module.Trump;
using Com.Game.Module.Manager;
using Com.Game.Module.Tips;
using Assets.Scripts.com.game.module.Tips;

public class TrumpContainer : Button
{
    /// <summary>
    /// Guards initContainer so children and the press helper are set up once; later calls just
    /// return this.
    /// </summary>
    protected bool _isInit = false;
    /// <summary>
    /// 背景
    /// </summary>
    [HideInInspector]
    public UISprite spriteBackground;
    /// <summary>
    /// 图标
    /// </summary>
    [HideInInspector]
    public UISprite spriteIcon;
    /// <summary>
    /// 颜色框
    /// </summary>
    [HideInInspector]
    protected UISprite spriteColorBorder;
    /// <summary>
    /// 高亮
    /// </summary>
    [HideInInspector]
    public UISprite spriteHightlight;
    /// <summary>
    /// 选中的图片
    /// </summary>
    [HideInInspector]
    public UISprite spriteSelect;
    /// <summary>
    /// 血条
    /// </summary>
    public UISlider sld_hp;
    //解封sprite
    public UISprite quality;
    public GameObject lv;
    public GameObject stars;
    public UILabel dead;

    /// <summary>
    /// Press helper added in initContainer; the object given to its SetData is the tips payload
    /// that OnTrumpRepeatePress receives.
    /// </summary>
    Com.Game.Module.Trump.SimpleRepeatButton repeatBtn;
    /// <summary>
    /// Item last given to setTrumpVO, or null after an empty call; setTrumpId leaves it untouched.
    /// </summary>
    public TrumpVo trumpVo;
    public UILabel lab_dragDesc;

    private bool _select = false;
    /// <summary>
    /// When false, long presses open no tips, but release still closes the tips view.
    /// </summary>
    bool _tipsActive = true;

    public TrumpContainer()
        : base()
    {
    }

    /// <summary>
    /// Only the first call builds anything, so a tipsHoldTime passed on later calls is ignored.
    /// Each child is looked up by name and created only if absent. Depth, size and atlas are
    /// applied only to sprites added here, so sprites already placed in the prefab keep their own
    /// settings.
    /// </summary>
    public TrumpContainer initContainer(float tipsHoldTime = 0.5f)
    {
        if (!_isInit)
        {
            GameObject backgroundgo = NGUITools.FindChild(this.gameObject, ItemContainer.IC_BACKGROUND);
            if (backgroundgo == null)
            {
                backgroundgo = new GameObject(ItemContainer.IC_BACKGROUND);

                backgroundgo.transform.parent = this.gameObject.transform;
                backgroundgo.transform.localPosition = Vector3.zero;
                backgroundgo.transform.localScale = Vector3.one;
            }
            spriteBackground = backgroundgo.GetComponent<UISprite>();
            if (spriteBackground == null)
            {
                spriteBackground = backgroundgo.AddComponent<UISprite>() as UISprite;
                // Depths stack the layers: background 2000, icon 2002, color border 2005,
                // highlight 2007, then quality 2050 and stars 2060 above them.
                spriteBackground.depth = 2000;
                spriteBackground.type = UIBasicSprite.Type.Sliced;
                spriteBackground.SetDimensions(90, 90);
                spriteBackground.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                spriteBackground.spriteName = "frame_item";
            }

            /////////////////////////
            //添加图标
            GameObject icon = NGUITools.FindChild(this.gameObject, ItemContainer.IC_ICON);
            if (icon == null)
            {
                icon = new GameObject(ItemContainer.IC_ICON);

                icon.transform.parent = this.gameObject.transform;
                icon.transform.localPosition = Vector3.zero;
                icon.transform.localScale = Vector3.one;
            }
            spriteIcon = icon.GetComponent<UISprite>();
            if (spriteIcon == null)
            {
                spriteIcon = icon.AddComponent<UISprite>() as UISprite;
                spriteIcon.depth = 2002;
                spriteIcon.SetDimensions(80, 80);
            }

            ////////////////////////
            //颜色框
            GameObject colorBorderGo = NGUITools.FindChild(this.gameObject, ItemContainer.IC_COLOR_BORDER);
            if (colorBorderGo == null)
            {
                colorBorderGo = new GameObject(ItemContainer.IC_COLOR_BORDER);

                colorBorderGo.transform.parent = this.gameObject.transform;
                colorBorderGo.transform.localPosition = Vector3.zero;
                colorBorderGo.transform.localScale = Vector3.one;
            }
            spriteColorBorder = colorBorderGo.GetComponent<UISprite>();
            if (spriteColorBorder == null)
            {
                spriteColorBorder = colorBorderGo.AddComponent<UISprite>() as UISprite;
                spriteColorBorder.depth = 2005;
                spriteColorBorder.type = UIBasicSprite.Type.Sliced;
                spriteColorBorder.SetDimensions(90, 90);
            }

            //////////////////////////
            // 高亮
            GameObject hightlightgo = NGUITools.FindChild(this.gameObject, ItemContainer.IC_HIGHTLIGHT);
            if (hightlightgo == null)
            {
                hightlightgo = new GameObject(ItemContainer.IC_HIGHTLIGHT);

                hightlightgo.transform.parent = this.gameObject.transform;
                hightlightgo.transform.localPosition = Vector3.zero;
                hightlightgo.transform.localScale = Vector3.one;
            }
            spriteHightlight = hightlightgo.GetComponent<UISprite>();
            if (spriteHightlight == null)
            {
                spriteHightlight = hightlightgo.AddComponent<UISprite>() as UISprite;
                spriteHightlight.depth = 2007;
                spriteHightlight.type = UIBasicSprite.Type.Sliced;
                spriteHightlight.SetDimensions(105, 105);
                spriteHightlight.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                spriteHightlight.spriteName = "frame_item_Selected";
            }

            // Hands the highlight sprite to the base button's highLight and starts it hidden.
            highLight = spriteHightlight;
            NGUITools.SetActive(spriteHightlight, false);

            ////////////////////////
            //血条
            this.sld_hp = base.FindInChild<UISlider>("sld_hp");
            // The HP bar starts hidden; only setHpRate shows it again.
            if(this.sld_hp != null)
            {
                this.sld_hp.SetActive(false);
            };
 
            this.spriteSelect = base.FindInChild<UISprite>("select");
            quality = base.FindInChild<UISprite>("five");
            if (quality != null)
            {
                quality.depth = 2050;
            }
            stars = base.FindChild("stars");
            lv = base.FindChild("lv");
            dead = base.FindInChild<UILabel>("dead");
            backgroundgo.SetActive(true);
            lab_dragDesc = base.FindInChild<UILabel>("dragDesc");
            // Runs after all optional parts are found so it can hide them; with no item the icon
            // and border are hidden and the drag hint is shown.
            setOtherActive(false);
            // 补足点击包围盒
            BoxCollider collider = this.gameObject.GetComponent<BoxCollider>();
            // A collider is added only if none exists, 100 by 100 around the centre, so the slot
            // can receive presses.
            if (collider == null)
            {
                collider = NGUITools.AddMissingComponent<BoxCollider>(this.gameObject);
                collider.center = Vector3.zero;
                collider.size = new Vector3(100f, 100f);
            }

            this.repeatBtn = NGUITools.AddMissingComponent<SimpleRepeatButton>(gameObject);
            repeatBtn.onRelease = OnTrumpRelease;
            repeatBtn.onRepeatPress = OnTrumpRepeatePress;
            repeatBtn.holdTime = tipsHoldTime;
            _isInit = true;
        }
        return this;
    }

    /// <summary>
    /// An ID of 0 means an empty slot: parts are hidden and the tips payload is cleared. Any other
    /// ID is filled in by ItemManager and becomes the tips payload itself. Level, stars and quality
    /// stay hidden, and trumpVo keeps its old value.
    /// </summary>
    public void setTrumpId(uint trumpID)
    {
        if (trumpID != 0)
        {
            setOtherActive(true);
            Singleton<ItemManager>.Instance.InitItem(this.gameObject, trumpID, ItemType.Trump);
            this.repeatBtn.SetData(trumpID);

        }
        else
        {
            setOtherActive(false);
            this.repeatBtn.SetData(null);
        }
    }

    /// <summary>
    /// A null trumpVo empties the slot and clears the tips payload. With showOther, setOtherActive
    /// makes level, quality and stars visible and the block below fills them in. The color border
    /// always follows the item's quality.
    /// </summary>
    public void setTrumpVO(TrumpVo trumpVo, bool showOther = false)
    {
        this.trumpVo = trumpVo;
        setOtherActive(trumpVo!=null,showOther);

        if (trumpVo != null)
        {
            Singleton<ItemManager>.Instance.InitItem(this.gameObject, trumpVo.trumpId, ItemType.Trump);
            this.spriteColorBorder.spriteName = TrumpLogic.GetTrumpColorBorder(trumpVo.pTrump.quality);
            
            if (showOther)
            {
                // The level text goes into the child label also named lv under the lv object.
                NGUITools.FindInChild<UILabel>(this.lv, "lv").text = "Lv." + trumpVo.pTrump.level;
                this.quality.spriteName = UIUtils.GetFiveImageName(trumpVo.SysTrump.title);
                setStars(this.stars, trumpVo.pTrump.star);
            }
        }
        this.repeatBtn.SetData(trumpVo);
    }

    public void setTipsData(object data)
    {
        this.repeatBtn.SetData(data);
    }

    void OnTrumpRelease(GameObject go, object data)
    {
        Singleton<TrumpTipsView>.Instance.CloseView();
    }

    /// <summary>
    /// Tips open only while setTipsActive allows them and a payload has been set.
    /// </summary>
    void OnTrumpRepeatePress(GameObject go, object data)
    {
        if (_tipsActive && data != null)
        {
            Singleton<TipsManager>.Instance.openTrumpTips(data, go.GetComponent<Button>(), PopupRule.A_AutoRule);
        }
    }

    /// <summary>
    /// Looks up exactly seven children, star0 to star6, and shows the first star of them. For star
    /// 3, star0 to star2 show and star3 to star6 are hidden; any value of 7 or more shows all
    /// seven.
    /// </summary>
    void setStars(GameObject go, uint star)
    {
        List<UISprite> sprites = new List<UISprite>();
        for (int i = 0; i < 7; i++)
        {
            sprites.Add(NGUITools.FindInChild<UISprite>(go, "star" + i.ToString()));
        }

        for (int i = 0; i < sprites.Count; i++)
        {
            sprites[i].depth = 2060;
            NGUITools.SetActive(sprites[i], i < star);
        }
    }

    /// <summary>
    /// other is forced false when icon is false, so level, quality and stars never show on an empty
    /// slot. The HP bar and dead label are only ever hidden here, and showing them is left to
    /// setHpRate. The drag hint is always the inverse of icon.
    /// </summary>
    private void setOtherActive(bool icon,bool other = false)
    {
        NGUITools.SetActive(spriteIcon, icon);
        NGUITools.SetActive(spriteColorBorder, icon);

        other = icon && other;
        if (quality != null)
        {
            NGUITools.SetActive(quality, other);
        }
        if (stars != null)
        {
            stars.SetActive(other);
        }
        if (lv != null)
        {
            lv.SetActive(other);
        };

        if (sld_hp != null)
        {
            if (!other)
            {
                sld_hp.SetActive(other);
            }
        };

        if (dead != null)
        {
            if (!other)
            {
                NGUITools.SetActive(dead, other);
            }
        }

        if (lab_dragDesc != null)
        {
            NGUITools.SetActive(lab_dragDesc, !icon);
        }
    }
    // 设置 tips 是否需要弹出
    public void setTipsActive(bool value = true)
    {
        _tipsActive = value;
    }

    public void setEnabled(bool enabled)
    {
        if (spriteIcon == null)
            return;

        if (!enabled)
        {
            // Only the atlas changes and the sprite name stays, so the gray atlas must hold a
            // sprite with the same name.
            spriteIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon_Gray");
        }
        else
        {
            spriteIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
        }
    }

    /// <summary>
    /// Selecting shows the select sprite, turns the level text gray and grays the icon; deselecting
    /// reverses all three.
    /// </summary>
    public bool selected
    {
        get
        {
            return _select;
        }
        set
        {
            _select = value;
            if (spriteSelect != null)
            {
                NGUITools.SetActive(spriteSelect, _select);
            }
                
            if (lv != null)
            {
                NGUITools.FindInChild<UILabel>(lv, "lv").color = _select ? ColorConst.GRAY_COLOR : ColorConst.WHITE_COLOR;
            }

            this.SetSpriteGray(_select);
        }
    }

    /// <summary>
    /// Shows the bar whenever it exists, then sets its fill to val; the dead label shows only when
    /// val is exactly 0.
    /// </summary>
    public void setHpRate(float val)
    {
        if (sld_hp != null)
        {
            sld_hp.SetActive(true);
            if (dead != null)
            {
                NGUITools.SetActive(dead, val == 0);
            }
            // Destroying the slider's BoxCollider leaves no collider on the bar for touches to
            // hit, so its value comes only from this method.
            BoxCollider bc = sld_hp.GetComponent<BoxCollider>();
            if (bc != null)
                GameObject.Destroy(bc);

            sld_hp.value = val;
        }     
    }

    /// <summary>
    /// Grays the icon in place through NGUITools, unlike setEnabled, which swaps atlases; the
    /// selected setter uses this.
    /// </summary>
    public void SetSpriteGray(bool val)
    {
        if (spriteIcon != null)
        {
            NGUITools.SetSpriteGray(spriteIcon,val);
        }
    }
}
