/*
 * Knows the guides by their GuideType id and which of them the player has been through. Callers
 * set CurrentGuideType, take the guide's logic from GetGuideLogic and begin it; a guide's flag,
 * saved for the player once its button is followed (GuideBase), marks it as done. CheckTaskGuide
 * begins the guides of SysGuideVo that the main task passes in play, as the main screens open their
 * buttons, and begins again one left undone.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.Task;
using com.game.module.test;
using com.game.Public.LocalVar;
using com.game.utils;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideManager : Singleton<GuideManager>
    {
        private const string GUIDE_FLAG = "Guide_Flag";

        public int CurrentGuideType;
        public int CurStep;
        private readonly HashSet<int> begun = new HashSet<int>();
        private int lastTaskKey;

        public bool GetGuideFlag(int guideType)
        {
            return LocalVarManager.GetBool(GUIDE_FLAG + guideType);
        }

        public void SetGuideFlag(int guideType, bool value)
        {
            LocalVarManager.SetBool(GUIDE_FLAG + guideType, value);
        }

        /// <summary>True the first time CheckTaskGuide begins the current guide (its button then flies in).</summary>
        public bool CheckFisrtTrigger()
        {
            return !begun.Contains(CurrentGuideType);
        }

        /// <summary>
        /// Begins each guide not done whose task and state (condition, trigger_type) the main task has
        /// passed since the last list, or that began and was left: the main screens' buttons open at the
        /// same point. The list at the city's entry begins none: its buttons show opened already.
        /// </summary>
        public void CheckTaskGuide(TaskVo task)
        {
            if (task == null)
            {
                return;
            }
            int taskKey = (int)task.TaskId * 10 + TaskUtil.GetTaskTriggerType(task), lastKey = lastTaskKey;
            lastTaskKey = taskKey;
            foreach (SysGuideVo vo in BaseDataMgr.instance.GetDataListByType<SysGuideVo>())
            {
                int[] condition = StringUtils.GetArrayStringToInt(vo.condition);
                GuideBase logic = GetGuideLogic(vo.guideID);
                int openKey = condition.Length > 0 ? vo.trigger_type + condition[0] * 10 : int.MaxValue;
                if (logic != null && taskKey > openKey && lastKey > 0 && (lastKey <= openKey || begun.Contains(vo.guideID)) && !GetGuideFlag(vo.guideID))
                {
                    CurrentGuideType = vo.guideID;
                    logic.BeginGuide();
                    begun.Add(vo.guideID);
                }
            }
        }

        /// <summary>The logic of a guide id, or null for an id without one.</summary>
        public GuideBase GetGuideLogic(int guideType)
        {
            if (guideType >= GuideType.GuideMedicine1 && guideType <= GuideType.GuideMedicine7)
            {
                Singleton<GuideMedicine>.Instance.SetMedicineType((byte)(guideType - GuideType.GuideMedicine1 + 1));
                return Singleton<GuideMedicine>.Instance;
            }
            if (guideType >= GuideType.GuideSkillLearn1 && guideType <= GuideType.GuideSkillLearn4)
            {
                Singleton<GuideSkillLearn>.Instance.guideSkillIndex = guideType - GuideType.GuideSkillLearn1 + 1;
                return Singleton<GuideSkillLearn>.Instance;
            }
            if (guideType >= GuideType.GuideFirstFight1 && guideType <= GuideType.GuideSkillOpen4)
            {
                return Singleton<GuideFirstFight>.Instance;
            }
            switch (guideType)
            {
                case GuideType.GuideEquipStren1: return Singleton<GuideEquipStren1>.Instance;
                case GuideType.GuideEquipStren2: return Singleton<GuideEquipStren2>.Instance;
                case GuideType.GuideEquipStren3: return Singleton<GuideEquipStren3>.Instance;
                case GuideType.GuidePrimordial: return Singleton<GuidePrimordial>.Instance;
                case GuideType.GuideStateLevel: return Singleton<GuideStateLevel>.Instance;
                case GuideType.GuideLoginAward: return Singleton<GuideLoginAward>.Instance;
                case GuideType.GuideDailyGoal: return Singleton<GuideDailyGoal>.Instance;
                case GuideType.GuideClimbTower: return Singleton<GuideClimbTower>.Instance;
                case GuideType.GuideAdventure: return Singleton<GuideAdventure>.Instance;
                case GuideType.GuideTrumpSkill: return Singleton<GuideTrumpSkill>.Instance;
                case GuideType.GuideTrumpEquip: return Singleton<GuideTrumpEquip>.Instance;
                case GuideType.GuideTrumpGroup: return Singleton<GuideTrumpGroup>.Instance;
                case GuideType.GuideVipReward: return Singleton<GuideVipReward>.Instance;
                case GuideType.GuideCopyElite: return Singleton<GuideCopyElite>.Instance;
                case GuideType.GuideExploration: return Singleton<GuideExploration>.Instance;
                case GuideType.GuideFabaoEquip: return Singleton<GuideFabaoEquip>.Instance;
                case GuideType.GuideTrumpExp: return Singleton<GuideTrumpExp>.Instance;
                case GuideType.GuideEquipPolish: return Singleton<GuideEquipPolish>.Instance;
                case GuideType.GuideRune: return Singleton<GuideRune>.Instance;
                case GuideType.GuideFiveRefine: return Singleton<GuideFiveRefine>.Instance;
                case GuideType.GuideTeamCopy: return Singleton<GuideTeamCopy>.Instance;
                case GuideType.GuideTianGong: return Singleton<GuideTianGong>.Instance;
                case GuideType.GuideGuard: return Singleton<GuideGuard>.Instance;
                case GuideType.GuideGodWeaponFashion: return Singleton<GuideGodWeaponFashion>.Instance;
                case GuideType.GuideShopBuy: return Singleton<GuideShopBuy>.Instance;
                case GuideType.GuideCopySweep: return Singleton<GuideCopySweep>.Instance;
                case GuideType.GuidePower: return Singleton<GuidePower>.Instance;
                case GuideType.GuideTrumpMark: return Singleton<GuideTrumpMark>.Instance;
                case GuideType.GuideEquipMark: return Singleton<GuideEquipMark>.Instance;
                case GuideType.GuideZiFu: return Singleton<GuideZiFu>.Instance;
                case GuideType.GuideMount: return Singleton<GuideMount>.Instance;
                case GuideType.GuideTopLevel: return Singleton<GuideTopLevel>.Instance;
                case GuideType.GuideAutoFight: return Singleton<GuideAutoFight>.Instance;
                case GuideType.GuidePetTalentSkill: return Singleton<GuidePetTalentSkill>.Instance;
                case GuideType.GuideDailyTaskGo: return Singleton<GuideDailyTaskGo>.Instance;
                case GuideType.GuideCopyAllStar: return Singleton<GuideCopyAllStar>.Instance;
                case GuideType.GuideCopyAward: return Singleton<GuideCopyAward>.Instance;
            }
            return null;
        }
    }
}
