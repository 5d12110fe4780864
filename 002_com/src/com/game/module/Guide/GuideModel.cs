/*
 * Holds the guide module's shared flags and the real weapon, fashion and wing ids kept while a
 * guide runs, and lets callers switch player AI on or off. Assigning IsShowGuide raises a
 * ShowGuideStatuUpdate data update for this model's listeners. IsGuideShowing only wraps its
 * public field and has no other effect.
 */
using com.game.module.test;
using com.u3d.bases.display.character;
using UnityEngine;

namespace com.game.module.Guide
{
    public class GuideModel : BaseMode<GuideModel>
    {
        public const int ShowGuideStatuUpdate = 1;

        private bool _isShowGuide = false;
        public bool FlyingGuideButton;
        public bool _bGuideShowing = false;
        public uint RealWeaponId;//引导期间的武器ID 
        public uint RealFashionId;//引导期间的时装ID 
        public uint RealWingId;//引导期间的翅膀ID 

        public bool IsFirstGuideMap(uint mapId)
        {
            // True only for map id 20001.
            return mapId == 20001;
        }

        // 是否正在引导
        public bool IsGuideShowing
        {
            set { _bGuideShowing = value; }
            get { return _bGuideShowing; }
        }

        //是否显示引导, 引导按钮,引导完成图片
        public bool IsShowGuide
        {
            set
            {
                // The update is raised on every assignment, even when the value is unchanged.
                _isShowGuide = value;
                DataUpdate(ShowGuideStatuUpdate);
            }
            get { return _isShowGuide; }
        }

        public void SetObjectActive(bool value)
        {
            // Covers every player in AppMap's player list; a player without a Controller still has
            // its pet AI switched.
            for (int i = 0; i < AppMap.Instance.playerList.Count; i++)
            {
                PlayerDisplay player = AppMap.Instance.playerList[i];
                if (player.Controller != null)
                {
                    player.Controller.AiController.enabled = value;
                }
                player.SetPetAIEnabled(value);
            }
        }

    }

}
