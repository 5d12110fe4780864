/*
 * Base of the AI controllers: whether the AI (full or half automatic) runs, the role it drives,
 * and the floating numbers shown when the role loses or gains health.
 */
using com.game;
using com.game.Public.Hud;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;
using UnityEngine;

namespace com.u3d.bases.controller
{
    public class AiControllerBase : MonoBehaviour
    {
        public ActionControler MeController;
        public bool isHalfAi;
        protected BaseRoleVo BaseRoleVo;
        protected bool HasUseSkill;
        protected float HasUseSkillTime;
        private bool _isAi;

        public bool IsAi
        {
            get { return _isAi; }
        }

        public virtual void Init()
        {
        }

        public virtual void UpdateOther()
        {
        }

        public virtual void SetAi(bool value)
        {
            _isAi = value;
            if (!value && MeController != null)
                MeController.StopWalk(false);
        }

        public virtual void SetHalfAi(bool value)
        {
            isHalfAi = value;
        }

        protected virtual bool CheckCanHalfAi()
        {
            return true;
        }

        /// <summary>
        /// The display a charmed role attacks: the one its CharmTargetID and CharmTargetType name.
        /// </summary>
        protected ActionDisplay GetCharmTarget()
        {
            if (BaseRoleVo == null)
                return null;
            return AppMap.Instance.GetDisplay(BaseRoleVo.CharmTargetID.ToString(), BaseRoleVo.CharmTargetType) as ActionDisplay;
        }

        /// <summary>
        /// Floats the value above the role and refreshes its health bar.
        /// </summary>
        public void AddHudView(bool isDodge, bool isCrit, bool isAdd, int value, int curHp, Color color)
        {
            BaseDisplay me = MeController != null ? MeController.Me : null;
            if (me == null || me.GoBase == null)
                return;
            Vector3 pos = me.GoBase.transform.position;
            ActionDisplay action = me as ActionDisplay;
            if (action != null && action.BoxCollider != null)
                pos.y += action.BoxCollider.size.y;
            HeadInfoItemType type = isDodge ? HeadInfoItemType.TypeDodge : isCrit ? HeadInfoItemType.TypeCrit : isAdd ? HeadInfoItemType.TypeAddHp : HeadInfoItemType.TypeNormal;
            string text = isDodge ? "miss" : (isAdd ? "+" : "-") + value;
            HeadInfoItemManager.Instance.ShowHeadInfo(text, color, pos, 1, type);
            BaseRoleVo vo = me.GetVo() as BaseRoleVo;
            if (vo != null)
                vo.DataUpdate(BaseRoleVo.DATA_HP_UPDATE);
        }
    }
}
