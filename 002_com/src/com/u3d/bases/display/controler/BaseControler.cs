/*
 * The component on a display's GoBase that holds its other controllers. Each frame Execute runs
 * Move, Render and Logic, which the derived controllers fill in.
 */
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.u3d.bases.controller;
using UnityEngine;

namespace com.u3d.bases.display.controler
{
    /// <summary>
    /// Holds a display's sub-controllers, its HUD objects and its stiffness timers, and drives them
    /// from Unity's Update through Execute: Move, then Render, then Logic, each empty here and
    /// overridden by derived controllers. BaseDisplay adds it to GoBase and sets Me. The display's
    /// Dispose calls Dispose here, which stops the ContCutMgr and destroys the name, health and
    /// boss-message objects.
    /// </summary>
    public class BaseControler : MonoBehaviour
    {
        public const int Action_state_stand = ActionState.IDLE;
        public const int Action_state_run = ActionState.RUN;
        /// <summary>
        /// Being attacked and the start of stiffness share HURT1, so the two cannot be told apart
        /// by state alone.
        /// </summary>
        public const int Action_state_be_attacked = ActionState.HURT1;
        public const int Action_state_stiff_start = ActionState.HURT1;
        public const int Action_state_stiff_to_stand = ActionState.HURT2;
        public const int Action_state_death = ActionState.DEATH;
        public const int Action_state_float_up_start = ActionState.FLOAT;
        public const int Action_state_float_static = ActionState.FLOAT2;
        public const string Action_born = ActionState.NAME_BORN;
        public const string Action_hitfly = ActionState.NAME_HITFLY;
        public const string Action_hitdown = ActionState.NAME_HURTDOWN;
        public const string Action_float = ActionState.NAME_FLOAT;
        public const string Action_float2 = ActionState.NAME_FLOAT2;

        public BaseDisplay Me;
        public ActionMgr ACTControler;
        public SkillController SkillController;
        public AttackControllerBase AttackController;
        public BeAttackedControllerBase BeAttackedController;
        public ActionEventController ActionEventController;
        public MoveControllerBase MoveController;
        public AiControllerBase AiController;
        public DeathController DeathController;
        public TrumpTalentSkillController trumpSkillController;
        public TopSkillController topSkillController;
        /// <summary>
        /// Readonly, so one ContCutMgr lasts as long as the controller; DoDeath and Dispose both
        /// stop it.
        /// </summary>
        public readonly ContCutMgr ContCutMgr = new ContCutMgr();
        public GameObject GoName;
        public GameObject GoHealth;
        public GameObject GoBossMsg;
        public bool bStiff;
        public float StiffEndTime;
        public float StiffProtectEndTime;
        protected float curAlpha = 1f;

        public T GetMeByType<T>() where T : BaseDisplay
        {
            return Me as T;
        }

        public void SetGoNameVisible(bool value)
        {
            if (GoName != null)
                GoName.SetActive(value);
        }

        /// <summary>
        /// Shows or removes the effect of a buff on the model.
        /// </summary>
        public void SetBuffEffect(uint buffId, bool isAdd, bool showEffect)
        {
            SysBuffVo buffVo = BaseDataMgr.instance.GetDataById<SysBuffVo>(buffId);
            // Does nothing when effects are not to be shown, the buff has no config row, its
            // effect id is not positive, or there is no model; the effect id's string is the key
            // for both creating and removing.
            if (!showEffect || buffVo == null || buffVo.effect <= 0 || Me == null || Me.GoCloth == null)
                return;
            if (isAdd)
                EffectMgr.Instance.CreateMainFollowEffect(buffVo.effect.ToString(), Me.GoCloth, Vector3.zero, false);
            else
                EffectMgr.Instance.RemoveEffect(buffVo.effect.ToString(), true);
        }

        public void DoDeath()
        {
            // Order on death: cut-ins stop, an ActionControler stops walking, the model plays
            // DEATH, then the health bar hides; any step whose object is missing is skipped.
            ContCutMgr.StopAll();
            ActionControler action = this as ActionControler;
            if (action != null)
                action.StopWalk(false);
            if (ACTControler != null)
                ACTControler.SetState(ActionState.DEATH);
            if (GoHealth != null)
                GoHealth.SetActive(false);
        }

        /// <summary>
        /// The base move is instant: it keeps the current height, takes y as world z and calls back
        /// at once; isLookAt is not used here.
        /// </summary>
        public virtual void MoveTo(float x, float y, MoveEndCallback callback = null, bool isLookAt = false)
        {
            transform.position = new Vector3(x, transform.position.y, y);
            if (callback != null)
                callback(this);
        }

        private void Update()
        {
            Execute();
        }

        /// <summary>
        /// Derived controllers may override this to change or skip the Move, Render, Logic order.
        /// </summary>
        protected virtual void Execute()
        {
            Move();
            Render();
            Logic();
        }

        protected virtual void Move()
        {
        }

        protected virtual void Render()
        {
        }

        protected virtual void Logic()
        {
        }

        public virtual void Dispose()
        {
            ContCutMgr.StopAll();
            if (GoName != null) Destroy(GoName);
            if (GoHealth != null) Destroy(GoHealth);
            if (GoBossMsg != null) Destroy(GoBossMsg);
            // The references are cleared, so a later call finds nothing left to destroy.
            GoName = GoHealth = GoBossMsg = null;
        }
    }
}
