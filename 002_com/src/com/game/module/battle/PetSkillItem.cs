/*
 * Drives one pet skill button in the battle HUD, showing the skill icon and a cooldown shade with
 * the whole seconds remaining. UpdateIcon sets the sprite from the pet's talent skill and resets
 * the total cooldown time. UpdateCD is called with a PetDisplay to refresh the shade, the label
 * and the stored petID. A click passes petID to the OnClick delegate.
 */
using com.game.data;
using System;
using System.Globalization;
using com.u3d.bases.display.character;
using UnityEngine;
using com.game.vo;
using com.game.manager;
using com.game.module.test;

namespace com.game.module.battle
{
    public class PetSkillItem : SimpleView
    {
        public Button btn;
        private GameObject _skillTrumpCd;
        private UILabel _skillTrumpCdTimeLabel;
        public UISprite _skillTrumpIcon = null;
        public Action<uint> OnClick = null;
        public uint petID = 0;

        protected override void Init()
        {
            btn = FindInChild<Button>(null);
            btn.NotNotifyClickStatic = true;
            btn.onClick = OnClickHandler;
            _skillTrumpCd = FindChild("CD/CD_shade");
            _skillTrumpCdTimeLabel = FindInChild<UILabel>("CD/txt");
            _skillTrumpIcon = FindInChild<UISprite>("icon");
        }

        /// <summary>
        /// OnClick is invoked without a null check, so it must be assigned before the button can be
        /// clicked.
        /// </summary>
        private void OnClickHandler(GameObject go)
        {
            OnClick(petID);
        }

        public void UpdateCD(PetDisplay petDisplay)
        {
            // petID is refreshed from whichever PetDisplay is passed in, so a click reports the
            // pet last updated.
            petID = (uint)petDisplay.GetVo().Id;
            float progress = 0;
            if (petDisplay.Controller != null && petDisplay.Controller.SkillController.LeftCdTimes != null)
            {
                float[] leftCdTimes = petDisplay.Controller.SkillController.LeftCdTimes;
                float[] totalCdTimes = petDisplay.Controller.SkillController.TotalCdTimes;
                // Slot 3 of the skill controller's arrays holds this button's cooldown; the fill
                // is the remaining fraction of the total.
                progress = leftCdTimes[3] / totalCdTimes[3];
                if (leftCdTimes[3] > 0)
                {
                    _skillTrumpCdTimeLabel.SetActive(true);
                    // Adding 1 before truncating rounds the label up: 2.3 s left shows 3.
                    _skillTrumpCdTimeLabel.text = (int) (leftCdTimes[3] + 1) + string.Empty;
                }
                else
                {
                    _skillTrumpCdTimeLabel.SetActive(false);
                }
            }
            else
            {
                // Without a controller or cooldown data, the shade empties and the label hides.
                _skillTrumpCdTimeLabel.SetActive(false);
            }
            _skillTrumpCd.GetComponent<UISprite>().fillAmount = progress;
        }

        public void UpdateIcon(PetDisplay petDisplay, UIAtlas _skillAtlas)
        {
            TrumpVo petVo = petDisplay.GetMeVoByType<TrumpVo>();
            SysSkillBaseVo skillData = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(petVo.talentSkill);
            // The sprite name is the icon number with "00" appended: icon 1203 gives 120300.
            _skillTrumpIcon.spriteName = skillData.icon.ToString(CultureInfo.InvariantCulture) + "00";
            _skillTrumpIcon.atlas = _skillAtlas;
            if (petDisplay.Controller != null)
                petDisplay.Controller.SkillController.InitTotalCdTime();
        }
    }
}
