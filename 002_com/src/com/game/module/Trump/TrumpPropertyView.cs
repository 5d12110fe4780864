/*
 * Fills a trump's property panel with its description, each positive attribute from propertyDic on
 * its own line, and its aptitude value shown in a colour chosen from that value. The aptitude tips
 * object is visible only while its button is held, and PlayForward and PlayReverse drive the
 * panel's tween.
 */
using Com.Game.Module.Manager;
using PCustomDataType;

using System;
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;
using com.game.vo;
using com.game.manager;
using com.game.Public.UICommon;
using com.game.Public.Confirm;
using com.game.data;
using Assets.Scripts.com.game.consts;

namespace Com.Game.Module.Trump
{
    class TrumpPropertyView
    {
        public GameObject gameObject;
        public GameObject ziZhiGo;
        private TweenPlay tweenPlay;
        public TrumpVo currentTrumpVo;


        public void initView(GameObject go, GameObject ziZhiTipsGo)

        {
            gameObject = go;
            ziZhiGo = ziZhiTipsGo;
            tweenPlay = NGUITools.FindInChild<TweenPlay>(gameObject, string.Empty);
            NGUITools.FindInChild<Button>(gameObject, "content/attr/zizhi/btn_tips").onPress = onBtnZiZhiPress;
        }

        public void SetPetProperty(TrumpVo trump)
        {
            NGUITools.FindInChild<UILabel>(gameObject, "content/title1").text = LanguageManager.GetWord("TrumpPropertyView_100");
            NGUITools.FindInChild<UILabel>(gameObject, "content/title2").text = LanguageManager.GetWord("TrumpPropertyView_200");
            NGUITools.FindInChild<UILabel>(gameObject, "content/txt1").text = trump.SysTrump.desc;
            String atts = string.Empty;
            // Attributes with a value of 0 or less are skipped; e.g. two positive entries give two
            // lines, each ending in a newline.
            foreach (KeyValuePair<PropertyConst, int> item in trump.propertyDic)
            {
                if(item.Value > 0)
                {
                    atts += string.Format("{0}：{1}", VoUtils.GetRoleAttr((int)item.Key), item.Value);
                     atts += "\n";
                }
            }

            NGUITools.FindInChild<UILabel>(gameObject, "content/attr/txt").text = atts;

            //原始资质
            UILabel ziZhiLable = NGUITools.FindInChild<UILabel>(gameObject, "content/attr/zizhi");
            // The aptitude text is parsed with the invariant culture so a dot decimal reads the
            // same under any device locale; the number picks the colour format and is also
            // inserted into the localized text.
            ziZhiLable.text = string.Format(UIUtils.ziZhiColorFormat(float.Parse(trump.SysTrump.aptitude, CultureInfo.InvariantCulture)), string.Format(LanguageManager.GetWord("TrumpPropertyView_300"), (float.Parse(trump.SysTrump.aptitude, CultureInfo.InvariantCulture).ToString())));
        }

        private void onBtnZiZhiPress(GameObject go, bool state)
        {
            // Follows the press state: shown while pressed, hidden on release.
            ziZhiGo.SetActive(state);
        }

        public void PlayForward()
        {
            tweenPlay.PlayForward();
        }

        public void PlayReverse()
        {
            tweenPlay.PlayReverse();
        }

        public void clear()
        {
            currentTrumpVo = null;
        }

    }
}
