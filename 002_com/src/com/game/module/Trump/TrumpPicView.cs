/*
 * Fills a trump's picture panel with its name, up to seven stars, four skill icons and a 3D pet
 * model placed in a container. The model is loaded only when the panel sits at its tween target:
 * either straight away in SetView, or when PlayForward finishes. PlayReverse hides the model
 * container before sliding out. clear disposes the model and detaches any pending load callback so
 * a new trump can be shown.
 */
using Com.Game.Module.Manager;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.debug;
using com.u3d.bases.display.character;
using PCustomDataType;

using System.Collections.Generic;

using UnityEngine;
using com.u3d.bases.display;

namespace Com.Game.Module.Trump
{
    class TrumpPicView
    {
        public GameObject gameObject;

        public TrumpVo currentTrumpVo;

        private PetDisplay petDisplay;

        private TweenPlay tweenPlay;
        private UIWidgetContainer modelContianer;


        public void initView(GameObject go)
        {
            gameObject = go;
            // The TweenPlay found on the root drives the slide-in and slide-out used by
            // PlayForward and PlayReverse.
            tweenPlay = NGUITools.FindInChild<TweenPlay>(gameObject, string.Empty);
            modelContianer = NGUITools.FindInChild<UIWidgetContainer>(gameObject, "modelContianer");
            modelContianer.onClick = onModelTouch;
        }

        public void SetView(TrumpVo trump)
        {
            currentTrumpVo = trump;
            NGUITools.FindInChild<UILabel>(gameObject, "txtname").text = TrumpLogic.GetGradeDes(trump.pTrump.quality, trump.Name, true);

            List<GameObject> starsUIs = new List<GameObject>();
            starsUIs.Add(NGUITools.FindChild(gameObject, "stars/1"));
            starsUIs.Add(NGUITools.FindChild(gameObject, "stars/2"));
            starsUIs.Add(NGUITools.FindChild(gameObject, "stars/3"));
            starsUIs.Add(NGUITools.FindChild(gameObject, "stars/4"));
            starsUIs.Add(NGUITools.FindChild(gameObject, "stars/5"));
            starsUIs.Add(NGUITools.FindChild(gameObject, "stars/6"));
            starsUIs.Add(NGUITools.FindChild(gameObject, "stars/7"));
            for (int i = 0; i < starsUIs.Count; i++)
            {
                starsUIs[i].SetActive(i < trump.pTrump.star);
            }
                

            // Slot 0 shows the talent skill icon, and slots 1 to 3 take normalSkillList entries 0
            // to 2, so that list needs at least three entries.
            List<GameObject> skillUIs = new List<GameObject>();
            skillUIs.Add(NGUITools.FindChild(gameObject, "jineng/1"));
            skillUIs.Add(NGUITools.FindChild(gameObject, "jineng/2"));
            skillUIs.Add(NGUITools.FindChild(gameObject, "jineng/3"));
            skillUIs.Add(NGUITools.FindChild(gameObject, "jineng/4"));



            for (int i = 0; i < skillUIs.Count; i++)
            {
                var icon = NGUITools.FindInChild<UISprite>(skillUIs[i], "icon");

                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                if (i == 0)
                {
                    var stuff = com.game.manager.BaseDataMgr.instance.GetSysSkillBaseVo(currentTrumpVo.talentSkill);
                    icon.spriteName = stuff.icon.ToString(); 
                }
                else
                {
                    icon.spriteName = trump.normalSkillList[i - 1].skillInfo.icon.ToString(); 
                }
                
            }

            modelContianer.SetActive(false);
            // The model loads here only when the panel already sits at the TweenPosition target;
            // otherwise tweenPlayForwardEnd loads it after PlayForward.
            if (gameObject.transform.localPosition == gameObject.GetComponent<TweenPosition>().to)
            {
                loadTrumpModel();
                modelContianer.SetActive(true);
            }

        }

        /// <summary>
        /// 为模型加载添加回调方法
        /// </summary>
        private void loadTrumpModel()
        {
            // Skips loading while a model with a live GoBase exists; the callback is subscribed
            // before CreatePet is called.
            if (petDisplay == null || petDisplay.GoBase == null)
            {
                currentTrumpVo.ModelLoadCallBack += onTrumpModelLoadBack;
                PetDisplay.CreatePet(currentTrumpVo);
            }
        }

        /// <summary>
        /// 加载模型成功 为模型赋值
        /// </summary>
        /// <param name="go"></param>
        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            // Unsubscribes first so each subscription handles one load; a model that arrives while
            // one is already held is not attached.
            currentTrumpVo.ModelLoadCallBack -= onTrumpModelLoadBack;
            if (petDisplay == null)
            {
                petDisplay = (PetDisplay)go;
                setModel();
            }
        }

        private void setModel()
        {
            petDisplay.GoBase.transform.parent = modelContianer.transform;
            petDisplay.GoBase.transform.localPosition = new Vector3(25,-120, 0);
            petDisplay.GoBase.transform.localScale = new Vector3(200, 200, 200);

            // The model goes on the layer named Mode and its own collider is disabled; touches are
            // handled through modelContianer's onClick.
            NGUITools.SetLayer(petDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            petDisplay.BoxCollider.enabled = false;
        }

        private void onModelTouch(GameObject go)
        {
            // Touching before any model has loaded does nothing.
            if (petDisplay == null)
            {
                return;
            }
            petDisplay.Controller.ACTControler.SetState(30);
        }

        public void PlayForward()
        {
            tweenPlay.PlayForward();
            // Registered as a one-shot handler, so it runs once at the end of this playback.
            EventDelegate.Add(tweenPlay.OnEnd, tweenPlayForwardEnd, true);
        }

        public void PlayReverse()
        {
            modelContianer.SetActive(false);
            tweenPlay.PlayReverse();
        }

        private void tweenPlayForwardEnd()
        {
            if (petDisplay != null)
            {
                modelContianer.SetActive(true);
            }
            else
            {
                loadTrumpModel();
                modelContianer.SetActive(true);
            }
        }

        public void clear()
        {
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
            if (currentTrumpVo != null)
            {
                // Detaches a pending load callback so a model that finishes loading after clear is
                // not attached here.
                currentTrumpVo.ModelLoadCallBack -= onTrumpModelLoadBack;
            }
            currentTrumpVo = null;
        }
    }
}
