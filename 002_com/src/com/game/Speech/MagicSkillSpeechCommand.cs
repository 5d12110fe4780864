/*
 * Voice-line rules for the Magic role type. Each command subclass, in InitData, sets a cooldown
 * (cd), a probability and the list of sound ids to pick from for one game situation. roleType
 * identifies which hero the rules belong to.
 */
using com.u3d.bases.display.character;
using UnityEngine;
using com.game.manager;
using com.game.module.test;
using com.game.utils;

namespace Com.Game.Speech
{
	public class MagicCommand:BaseCommand
	{
		/// <summary>
		/// Every Magic command inherits this role type string, so each subclass only sets its own
		/// data.
		/// </summary>
		protected override string roleType {
			get {
				return "Magic";
			}
		}

	}


	public class MagicContinueMoveDirectionCommand:MagicCommand
	{
		protected override void InitData ()
		{
			cd=60;
			probability = 50;

			soundList.Add("20001");
			soundList.Add("20002");
		}	
	}

	/// <summary>
	/// Each class name names its trigger, but the thresholds in those names (monster counts,
	/// percentages) are not checked anywhere in this file.
	/// </summary>
	public class MagicUseSkillAndMonsterOver7Command:MagicCommand{
		protected override void InitData ()
		{
			cd=20;
			probability = 40;
			
			soundList.Add("20003");
			
		}	
	}

	public class MagicAttackedAndMonster0to4Command:MagicCommand{
		protected override void InitData ()
		{
			cd=30;
			probability = 20;
			
			soundList.Add("20004");
			soundList.Add("20005");
			
		}
	}

	public class MagicAttackedAndMonster4to7Command:MagicCommand{
		protected override void InitData ()
		{
			cd=10;
			probability = 50;
			
			soundList.Add("20006");
			soundList.Add("20007");
			
		}
	}

	public class MagicAttackedAndHurtOverPercent10Command:MagicCommand{
		protected override void InitData ()
		{
			cd=20;
			probability = 40;
			
			soundList.Add("20008");
			soundList.Add("20009");

		}
	}

	public class MagicHPBelowPercent5Command:MagicCommand{
		protected override void InitData ()
		{
			cd=30;
			probability = 100;
			
			soundList.Add("20010");
			soundList.Add("20011");

		}
	}

	public class MagicKillBossCommand:MagicCommand{
		protected override void InitData ()
		{
			// cd 0 with probability 100 appears only here and in MagicEnterCopyCommand. This
			// command also lists four sound ids, the most of any command here.
			cd=0;
			probability = 100;
			
			soundList.Add("20012");
			soundList.Add("20013");
			soundList.Add("20014");
			soundList.Add("20015");
		}
	}

	public class MagicNormalSkillCycleCommand:MagicCommand{
		protected override void InitData ()
		{
			cd=60;
			probability = 100;
			
			soundList.Add("20016");
		}
	}

	public class MagicClearanceFailedCommand:MagicCommand{
		protected override void InitData ()
		{
			cd=60;
			probability = 100;
			
			soundList.Add("20017");
		}
	}

	public class MagicEnterCopyCommand:MagicCommand{
		protected override void InitData ()
		{
			cd=0;
			probability = 100;
			
			soundList.Add("20018");
			soundList.Add("20019");
		}
	}
}
