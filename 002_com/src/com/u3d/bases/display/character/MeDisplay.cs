/*
 * The player's own character: a PlayerDisplay driven by MeControler and MeAiController. When its
 * model is in, its pets and guard come along. ChangeMount puts it on a mount (GoMount) or off.
 */
using com.game.manager;
using com.game.vo;
using com.u3d.bases.controller;
using com.u3d.bases.display.controler;
using UnityEngine;

namespace com.u3d.bases.display.character
{
    /// <summary>
    /// Gives the player's own character its full set of controllers once the model is loaded, and a
    /// mount model under GoBase. AddScript adds MeControler and points each sub-controller back to
    /// it. It stores the controller on the PlayerVo and subscribes to the vo's data updates, then
    /// resets the pets and the guard. ChangeMount stores the mount id on MeVo.instance, drops any
    /// current mount and loads the new one asynchronously, discarding a load that is no longer
    /// current when it arrives.
    /// </summary>
    public class MeDisplay : PlayerDisplay
    {
        public GameObject GoMount;

        protected override void AddScript(GameObject go)
        {
            // SetVo runs this again for each new model; this check keeps the controllers and the
            // DataUpdatedHandler subscription from being added a second time.
            if (go.GetComponent<MeControler>() != null)
                return;
            Controller = go.AddComponent<MeControler>();
            Controller.Me = this;
            Controller.SkillController = go.AddComponent<SkillController>();
            Controller.SkillController.MeController = Controller as ActionControler;
            Controller.SkillController.Init();
            Controller.topSkillController = go.AddComponent<TopSkillController>();
            Controller.topSkillController.baseControler = Controller;
            Controller.topSkillController.Me = this;
            Controller.topSkillController.Init();
            PlayerMoveController move = go.AddComponent<PlayerMoveController>();
            move.MeController = Controller as ActionControler;
            Controller.MoveController = move;
            PlayerAttackController attack = go.AddComponent<PlayerAttackController>();
            attack.MeController = Controller as ActionControler;
            Controller.AttackController = attack;
            // Unlike the other controllers on GoBase, ActionEventController lives on GoCloth, the
            // model itself; one the asset already carries is reused.
            Controller.ActionEventController = GoCloth.GetComponent<ActionEventController>() ?? GoCloth.AddComponent<ActionEventController>();
            Controller.ActionEventController.SkillController = Controller.SkillController;
            PlayerBeAttackedController beAttacked = go.AddComponent<PlayerBeAttackedController>();
            beAttacked.meController = Controller as ActionControler;
            Controller.BeAttackedController = beAttacked;
            PlayerDeathController death = go.AddComponent<PlayerDeathController>();
            death.MeController = Controller as ActionControler;
            Controller.DeathController = death;
            MeAiController ai = go.AddComponent<MeAiController>();
            ai.MeController = Controller as ActionControler;
            Controller.AiController = ai;
            BoxCollider = GoCloth.GetComponent<BoxCollider>();
            SetStandClothGoPosition();
            GetMeVoByType<PlayerVo>().Controller = Controller as ActionControler;
            GetMeVoByType<PlayerVo>().DataUpdatedHandler += MyDataUpdate;
            ResetAllPet();
            ResetGuardDisplay();
        }

        public void ChangeMount(uint mountId)
        {
            MeVo.instance.MountId = mountId;
            if (GoMount != null)
            {
                Object.Destroy(GoMount);
                GoMount = null;
            }
            // Id 0 means dismount: the old mount was destroyed above and nothing new is loaded.
            if (mountId == 0)
                return;
            string url = MeVo.instance.mountUrl;
            BatchLoader.LoadUnit(url, MeVo.instance.mountMapping, delegate(GameObject model)
            {
                // If another ChangeMount changed mountUrl, or the display was disposed while this
                // load ran, the model is dropped so only the latest request is attached.
                if (MeVo.instance.mountUrl != url || GoBase == null)
                {
                    if (model != null) Object.Destroy(model);
                    return;
                }
                // A failed load still yields an empty "mount" object, so GoMount is non-null
                // whenever a mount id is set and its load has finished.
                GoMount = model ?? new GameObject("mount");
                GoMount.transform.parent = GoBase.transform;
                GoMount.transform.localPosition = Vector3.zero;
                GoMount.transform.localRotation = Quaternion.identity;
            });
        }
    }
}
