/*
 * Offers a picker of guild icons, built once in Init from the CommonIcon atlas. Sprites whose name
 * contains "lvl_" or parses to an id from 600010 to 600020 are left out, and every other sprite
 * gets one cell. The scene's "info" object is the first cell, and one clone is added for each
 * remaining sprite. showView records whether the picker was opened for guild creation or for guild
 * settings. Clicking an icon closes the picker and, in settings mode, passes the sprite name to
 * GuildSetView.SetGuildIcon; clicking the mask closes the picker without a choice.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using UnityEngine;
using com.game.module.test;

namespace Com.Game.Module.Guild
{
    public class GuildIconList : BaseView<GuildIconList>
    {

        private GuildIconList.OpenMode showMode;
        private UIGrid iconListGrid;
        private UIScrollView iconListScrollView;
        private UnityEngine.GameObject iconItemObj;

        private Button btnMask;

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            this.initView();
        }

        private void initView()
        {
            this.iconListGrid = FindInChild<UIGrid>("list/container/oncenter");
            this.iconListScrollView = FindInChild<UIScrollView>("list/container");
            this.iconListGrid.onReposition += this.iconListScrollView.ResetPosition;

            this.btnMask = FindInChild<Button>("tipMask");

            List<UnityEngine.GameObject> iconItemObjList = new List<UnityEngine.GameObject>();
            this.iconItemObj = FindChild("list/container/oncenter/info");
            iconItemObjList.Add(this.iconItemObj);

            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            List<UISpriteData> iconSpriteList = atlas.spriteList;
            List<UISpriteData> spriteList = new List<UISpriteData>();
            for (int i = 0; i < iconSpriteList.Count; i++)
            {
                int id = 0;
                // A name that is not a number leaves id at 0, so it passes the range test and only
                // the "lvl_" check can drop it.
                int.TryParse(iconSpriteList[i].name, out id);
                // Inclusive range: 600015 is skipped, while 600021 is kept.
                bool isSpecialTrumpIcon = (id >= 600010 && id <= 600020);
                if (iconSpriteList[i].name.Contains("lvl_") || isSpecialTrumpIcon)
                {
                    continue;
                }
                spriteList.Add(iconSpriteList[i]);
            }

            int curListCount = iconItemObjList.Count;
            // One cell already exists, so N usable sprites need N - 1 clones.
            int newListCount = spriteList.Count - curListCount;
            for (int i = 0; i < newListCount; i++)
            {
                UnityEngine.GameObject listItemObj = UnityEngine.Object.Instantiate(this.iconItemObj) as UnityEngine.GameObject;
                listItemObj.gameObject.name = this.iconItemObj.gameObject.name;
                listItemObj.transform.parent = this.iconItemObj.transform.parent.transform;
                listItemObj.transform.localPosition = UnityEngine.Vector3.zero;
                listItemObj.transform.localRotation = Quaternion.identity;
                listItemObj.transform.localScale = Vector3.one;
                NGUITools.SetLayer(listItemObj, LayerMask.NameToLayer("NGUI"));

                iconItemObjList.Add(listItemObj);
            }

            // Cell i shows sprite i. Because the cells are built only in Init, the atlas is read
            // once per view instance.
            for (int i = 0; i < iconItemObjList.Count; i++)
            {
                UnityEngine.GameObject itemObj = iconItemObjList[i];
                UISpriteData spriteData = spriteList[i];

                Button btnIconItemObj = itemObj.GetComponent<Button>();
                btnIconItemObj.onClick = this.commonItemOnClick;

                UISprite commonIconSprite = NGUITools.FindInChild<UISprite>(itemObj, "icon");
                commonIconSprite.atlas = atlas;
                commonIconSprite.spriteName = spriteData.name;
            }

            this.iconListGrid.Reposition();
            this.btnMask.onClick = this.closeOnClick;
        }

        private void closeOnClick(UnityEngine.GameObject go)
        {
            this.CloseView();
        }

        public void showView(GuildIconList.OpenMode mode)
        {
            // The mode is stored before OpenView so that a click made during this opening sees it.
            this.showMode = mode;
            this.OpenView();

        }

        private void commonItemOnClick(UnityEngine.GameObject go)
        {
            this.CloseView();
            UISprite sprite = NGUITools.FindInChild<UISprite>(go, "icon");
            // The chosen sprite name is forwarded only in settings mode.
            if (this.showMode == OpenMode.GuildCreateMode)
            {
            }
            else
            {
                Singleton<GuildSetView>.Instance.SetGuildIcon(sprite.spriteName);
            }
        }

        public enum OpenMode
        {
            GuildCreateMode,
            GuildSettingMode
        }
    }
}
