/*
 * Shows a monster head as an NGUI button, made of a background frame and an icon sprite. Init
 * creates or reuses the children named "background" and "icon", sets their depth and size and adds
 * a collider. setMonster then sets the icon from the monster's config record, registers a tips
 * popup and picks a large or small frame size. setMonster uses SpriteIcon and bgSprite, so Init
 * has to run first.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Manager;
using Com.Game.Module.Tips;
using com.game.utils;
using Com.Game.Utils;

using UnityEngine;
using com.game.consts; 		  

public class MonsterContainer : Button
{
    private bool isInit;
	public SysMonsterVo monsterVo;
    private UISprite bgSprite;

    public UISprite SpriteIcon
    {
        get;
        private set;
    }

    /// <summary>
    /// Runs once per instance, guarded by isInit, and returns this so calls can be chained.
    /// </summary>
    public MonsterContainer Init()
    {
        if (!isInit)
        {
            GameObject backgroundObj = FindChild("background");
            if (backgroundObj == null)
            {
                backgroundObj = new GameObject("background");
                backgroundObj.transform.parent = gameObject.transform;
            }
            backgroundObj.transform.localPosition = Vector3.zero;
            backgroundObj.transform.localScale = Vector3.one;
            bgSprite = NGUITools.AddMissingComponent<UISprite>(backgroundObj);
            bgSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            bgSprite.spriteName = "frame_menu";
            // The background depth of 88 sits one below the icon's 89, so the icon draws on top.
            bgSprite.depth = 88;
            bgSprite.SetDimensions(88, 88);

            GameObject iconGo = FindChild("icon");
            if (iconGo == null)
            {
                iconGo = new GameObject("icon");
                iconGo.transform.parent = gameObject.transform;
            }
            iconGo.transform.localPosition = Vector3.zero;
            iconGo.transform.localScale = Vector3.one;
            SpriteIcon = NGUITools.AddMissingComponent<UISprite>(iconGo);
            SpriteIcon.depth = 89;
            SpriteIcon.SetDimensions(68, 68);

            // The collider takes the icon's size at this point, 68 by 68. A later smaller size in
            // setMonster does not resize it.
            BoxCollider boxCollider = gameObject.AddComponent<BoxCollider>();
            boxCollider.size = SpriteIcon.localSize;

            SpriteIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
            isInit = true;
        }
        return this;
    }

    /// <summary>
    /// A monster with quality 3, or a call with bigDiemension true, gets the 88 frame with a 68
    /// icon; anything else gets 68 with 48.
    /// </summary>
    public void setMonster(uint monsterId, ViewLayer layerType = ViewLayer.TopUILabyer, bool bigDiemension = false)
    {
        SpriteIcon.spriteName = BaseDataMgr.instance.getSysMonsterVo(monsterId).icon.ToString();
        Singleton<TipsManager>.Instance.openTipsByMonsterId(monsterId, this, PopupRule.A_AutoRule, layerType);
        SysMonsterVo vo = BaseDataMgr.instance.getSysMonsterVo(monsterId);
        //使用大头像
        if (bigDiemension || vo.quality == 3)
        {
            bgSprite.SetDimensions(88, 88);
            SpriteIcon.SetDimensions(68, 68);
        }
        else
        {
            bgSprite.SetDimensions(68, 68);
            SpriteIcon.SetDimensions(48, 48);
        }
    }
}
