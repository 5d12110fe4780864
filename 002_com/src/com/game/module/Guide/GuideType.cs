/*
 * Defines the integer ids that name each guide. Ids 1 to 48 are feature guides, 100 to 110 are the
 * opening guides, and 0 plus 997 to 999 are used for task navigation.
 */
using UnityEngine;

namespace com.game.module.Guide
{
	public class GuideType
	{
        /// <summary>
        /// Every value in this class is distinct; 18 and 20 are not assigned within the 1 to 48
        /// range.
        /// </summary>
        public const int GuideEquipStren1 = 1;
			
		public const int GuideEquipStren2 = 2;

		public const int GuideEquipStren3 = 3;

		public const int GuideMedicine1 = 4;
			
		public const int GuideMedicine2 = 5;
			
		public const int GuideMedicine3 = 6;
			
		public const int GuideMedicine4 = 7;

		public const int GuideMedicine5 = 8;

		public const int GuideMedicine6 = 9;

		public const int GuideMedicine7 = 10;
			
		public const int GuidePrimordial = 11;
			
		public const int GuideStateLevel = 12;
			
		public const int GuideSkillLearn1 = 13;
			
		public const int GuideSkillLearn2 = 14;
			
		public const int GuideSkillLearn3 = 15;
			
		public const int GuideSkillLearn4 = 16;
			
		public const int GuideLuckDraw = 17;
			
		public const int GuideLoginAward = 19;
			
		public const int GuideDailyGoal = 21;
			
		public const int GuideArenaOpen = 22;
			
		public const int GuideClimbTower = 23;
			
		public const int GuideAdventure = 24;
			
		/// <summary>
		/// Several of these names match guide classes of the same name, such as GuideTrumpSkill,
		/// GuideTrumpGroup, GuideVipReward, GuideTrumpMark and GuideZiFu.
		/// </summary>
		public const int GuideTrumpSkill = 25;
			
		public const int GuideTrumpEquip = 26;
			
		public const int GuideTrumpGroup = 27;
			
		public const int GuideVipReward = 28;
			
		public const int GuideCopyElite = 29;
			
		public const int GuideExploration = 30;
			
		public const int GuideFabaoEquip = 31;
			
		public const int GuideTrumpExp = 32;
			
		public const int GuideGuildOpen = 33;
			
		public const int GuideEquipPolish = 34;
			
		public const int GuideRune = 35;
			
		public const int GuideFiveRefine = 36;
			
		public const int GuideTeamCopy = 37;
			
		public const int GuideTianGong = 38;
			
		public const int GuideGuard = 39;
			
		public const int GuideGodWeaponFashion = 40;
			
		public const int GuideShopBuy = 41;

        public const int GuideCopySweep = 42;

        public const int GuidePower = 43;

        public const int GuideTrumpMark = 44;

        public const int GuideEquipMark = 45;

        public const int GuideZiFu = 46;

        public const int GuideMount = 47;

        public const int GuideTopLevel = 48;

        //  begin guide below.

        public const int GuideFirstFight1 = 100;

        /// <summary>
        /// The opening ids run from 100 to 110 with no gaps.
        /// </summary>
        public const int GuideFirstFight2 = 101;

        public const int GuideFirstFight3 = 102;

        public const int GuideFirstFight4 = 103;

        public const int GuideFirstFight5 = 104;

        public const int GuideFirstFight6 = 105;

        public const int GuideSkillOpen2 = 106;

        public const int GuideSkillOpen3 = 107;

        public const int GuideSkillOpen4 = 108;

        public const int GuideAutoFight = 109;

        public const int GuidePetTalentSkill = 110;
        //following used  for task go, not for guide

        public const int GuideCopy = 0;
        /// <summary>
        /// GuideCopy, just above, is 0, which is also the default of an int field, so an unset int
        /// id equals GuideCopy; these three ids count down from 999.
        /// </summary>
        public const int GuideCopyAward = 999;
        public const int GuideCopyAllStar = 998;
        public const int GuideDailyTaskGo = 997;
    }
}
