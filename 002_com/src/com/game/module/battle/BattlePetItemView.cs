/*
 * Drives one pet slot in the battle HUD: a clickable icon, an HP slider, and a cooldown overlay
 * with a number. setInfo binds a TrumpVo, or clears the slot when given null. UpdateHp,
 * ShowPetDead, UpdatePetRelive and HidePetDead then change the overlay and the icon tint as the
 * pet's health and revive countdown change. The select property decides whether the icon is
 * colored and clickable, and a click sends the bound pet back to its master through the player's
 * PetDisplay.
 */
using Com.Game.Module.Manager;
using Com.Game.Module.Trump;
using com.game.consts;
using com.game.module.test;
using com.game.Public.Message;
using com.game.ui;
using com.game.vo;
using com.u3d.bases.display.character;
using UnityEngine;

namespace com.game.module.battle
{
    public class BattlePetItemView : SimpleView
    {
        private UISlider hp_bar;
        public TrumpVo vo;

        private UISprite spriteIcon;
        private Button trumpGO;
        private UISprite cd_shade;
        private UILabel cd_txt;
        /// <summary>
        /// Writing this field directly skips the gray tint and collider changes made by the select
        /// property.
        /// </summary>
        public bool _select = false;

        protected override void Init()
        {
            hp_bar = FindInChild<UISlider>("sld_hp");
            trumpGO = FindInChild<Button>("trump");
            trumpGO.onClick = ChangePetMode;
            spriteIcon = FindInChild<UISprite>("trump/icon");

            cd_shade = FindInChild<UISprite>("CD/CD_shade");
            // The overlay and its number start hidden until a dead or revive update arrives.
            NGUITools.SetActive(cd_shade, false);
            cd_txt = FindInChild<UILabel>("CD/txt");
            NGUITools.SetActive(cd_txt, false);
        }

        //召回法宝
        private void ChangePetMode(GameObject go)
        {
            if (vo == null)
            {
                return;
            }
            // Finds the player's live pet display by the bound TrumpVo id; nothing happens if that
            // pet has no display.
            PetDisplay pd = AppMap.Instance.me.GetPetDisplay((uint)vo.Id);
            if (pd != null)
            {
                pd.ReturnToMaster();
            }
        }

        public void setInfo(TrumpVo trump)
        {
            vo = trump;
            trumpGO.SetActive(!(vo == null));
            if (vo != null)
            {
                NGUITools.SetActive(spriteIcon, true);
                ItemManager.Instance.InitItem(trumpGO.gameObject, vo.trumpId, ItemType.Trump);
                hp_bar.SetActive(true);
                UpdateHp(vo);
            }
            else
            {
                // Deselecting grays the icon and disables its collider; HidePetDead runs
                // afterwards and removes the gray tint, so an empty slot ends untinted.
                select = false;
                hp_bar.SetActive(false);
                NGUITools.SetActive(spriteIcon, false);
                //气沉丹田隐藏
                HidePetDead();
            }
        }

        /// <summary>
        /// Tweens the slider over 0.5 s to CurHp/Hp, multiplied by 1f so the division is in
        /// floating point (300 of 1200 gives 0.25), and removes any dead overlay while HP is above
        /// zero.
        /// </summary>
        public void UpdateHp(TrumpVo trumpVo)
        {
            //法宝血条
            TweenSlider.Begin(hp_bar.gameObject, 0.5f, trumpVo.CurHp * 1f / trumpVo.Hp);

            if (trumpVo.CurHp > 0)
            {
                HidePetDead();
            }
        }

        public void ShowPetDead(int count)
        {
            // The shade starts full; the overlay and count appear only for a positive count, while
            // the icon is grayed in every case.
            cd_shade.GetComponent<UISprite>().fillAmount = 1;
            NGUITools.SetActive(cd_shade, count > 0);
            NGUITools.SetActive(cd_txt, count > 0);
            SetPetIconGray(true);
        }

        /// <summary>
        /// Called on each countdown step: the fill follows percent and the label shows count, and
        /// once the bound pet has HP again the overlay is removed.
        /// </summary>
        public void UpdatePetRelive(float percent, int count)
        {
            NGUITools.SetActive(cd_shade, true);
            cd_shade.GetComponent<UISprite>().fillAmount = percent;
            cd_txt.text = count.ToString();

            if (vo != null && vo.CurHp > 0)
            {
                HidePetDead();
            }
        }

        public void HidePetDead()
        {
            NGUITools.SetActive(cd_shade, false);
            NGUITools.SetActive(cd_txt, false);
            SetPetIconGray(false);
        }

        public void SetPetIconGray(bool value)
        {
            NGUITools.SetSpriteGray(spriteIcon, value);
        }

        /// <summary>
        /// Selected slots show a colored, clickable icon; unselected ones are gray and their
        /// collider is disabled, so the recall click cannot fire.
        /// </summary>
        public bool select
        {
            get { return _select; }
            set
            {
                _select = value;
                SetPetIconGray(!_select);
                trumpGO.GetComponent<BoxCollider>().enabled = _select;
            }
        }
    }
}
