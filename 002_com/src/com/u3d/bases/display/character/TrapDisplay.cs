/*
 * Builds the scene presence of a trap from its TrapVo. When a game object is attached, AddScript
 * adds a base controller and a TrapController bound to the trap's data. It spawns the trap's
 * effect unless the configured type is 3, and can show a name label after a delay. The effect's
 * creation callback hands the spawned object to the TrapController. Dispose releases the
 * TrapController before the base display.
 */
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.controller;
using UnityEngine;
using com.game.data;
using System.Collections;
using com.game.module.hud;
using com.game.module.effect;
using System;
using com.game.Public.Message;
using com.game.utils;
namespace com.u3d.bases.display.character
{
    public  class TrapDisplay : ActionDisplay
    {
        /// <summary>
        /// Assigned only in AddScript and null until then, which is why Dispose checks it before
        /// use.
        /// </summary>
        private TrapController _trapController;
        public TrapDisplay()
        {
        }

        protected override string SortingLayer
        {
            get
            {
                return "Player";
            }
        }

        public TrapVo GetTrapVo()
        {
            return Vo as TrapVo;
        }

        public TrapController trapController
        {
            get
            {
                return _trapController;
            }
        }

        /// <summary>
        /// Returns early when the object already has a BaseControler, so repeated calls attach no
        /// second controller, effect or label. The TrapController gets its data and the base
        /// controller before AddDisplay runs, so the effect callback finds it ready.
        /// </summary>
        protected override void AddScript(GameObject go)
        {
            if (go.GetComponent<com.u3d.bases.display.controler.BaseControler>() != null)
               return;
            Controller = go.AddComponent<com.u3d.bases.display.controler.BaseControler>();
            Controller.Me = this;
            this._trapController = NGUITools.AddMissingComponent<TrapController>(go);
            this._trapController.trapVo = this.GetTrapVo();
            this._trapController.SetCenterController(this.Controller);
            if (GetTrapVo().SysTrapVo.type != 3)
                this.AddDisplay(go);
            this.BoxCollider = this.GoCloth.GetComponent<BoxCollider>();
            if (GetTrapVo().SysTrapVo.show_name)
            {
                this.Controller.StartCoroutine(showName());
            }
         
        }

        /// <summary>
        /// Runs as a coroutine on the base controller, so the label appears one second after
        /// AddScript. Unity stops the coroutine if that controller's object is destroyed first.
        /// </summary>
        IEnumerator showName()
        {
            yield return new WaitForSeconds(1.0f);
            GameObject name = NGUITools.AddChild(this.Controller.gameObject);
            GameObject goName = HudView.Instance.AddItem(GetTrapVo().SysTrapVo.name, name.transform, HudView.Type.Npc, 18);
            this.Controller.GoName = goName;
       
        }

        private void AddDisplay(GameObject go)
        {
            TrapVo sv = GetTrapVo();
            // The configured delay is in milliseconds; for example a delay of 500 gives a
            // DelayTime of 0.5 seconds.
            Effect ef = new Effect() { URL = UrlUtils.GetMainEffectUrl(sv.SysTrapVo.res.ToString()), Target = go, NeedCache = true, AutoDestroy = true, CreatedCallback = EffectCreateCallback, DelayTime = sv.SysTrapVo.delay / 1000f };
            EffectMgr.Instance.CreateSkillEffect(ef);
        }
        private void EffectCreateCallback(GameObject obj)
        {
            this._trapController.SetEffectGameObject(obj);
        }

        public override void Dispose()
        {
            if (this._trapController != null)
                this._trapController.Dispose();
            base.Dispose();
        }
    }
}
