/*
 * Reports first-time tutorial progress to the server. Each event method turns a game event, often
 * together with the player's current map or a skill type, into a numeric step code, and every
 * report goes through SendNewbieStep. That method keeps a per-step flag in local variables, so
 * each step code is sent at most once for as long as the stored flags last.
 */
using com.game;
using com.game.vo;
using com.game.module.test;
using com.game.module.login;
using com.game.Public.LocalVar;

namespace com.net.debug
{
    class StatisLog
    {
        public static void SendNewbieStep(ushort step)
        {
            // The key joins a fixed prefix with the step number, so every step has its own flag.
            // The flag is set only after the send call returns, so a send that throws leaves the
            // step unmarked.
            if (LocalVarManager.GetBool("Newbie_Step_Send" + step))
            {
                return;
            }
            Singleton<LoginControl>.Instance.SendNewbieStep(step);
            LocalVarManager.SetBool("Newbie_Step_Send" + step, true);
        }
        public static void ChangeSceneOk()
        {
            if (MeVo.instance.mapId == 20001)
            {
                SendNewbieStep(102);
            }
            else if (MeVo.instance.mapId == 10000)
            {
                SendNewbieStep(110);
            }
            else if (MeVo.instance.mapId == 20011)
            {
                SendNewbieStep(1120);
            }
            // This check is separate from the map checks, so one scene change can report both a
            // map step and step 107 when the map parser's phase is above 1.
            if (AppMap.Instance.mapParser.Phase > 1)
            {
                SendNewbieStep(107);
            }
        }
        public static void Move()
        {
            SendNewbieStep(103);
            // Step 103 is reported on any move, and a move on map 10000 also reports 111.
            if (MeVo.instance.mapId == 10000)
            {
                SendNewbieStep(111);
            }
        }
        public static void MeStartAttack()
        {
            SendNewbieStep(104);
        }
        public static void MeStartSkill(int skillType)
        {
            // Skill types other than 4 through 7 report nothing.
            if (skillType == 4)
            {
                SendNewbieStep(105);
            }
            else if (skillType == 5)
            {
                SendNewbieStep(1052);
            }
            else if (skillType == 6)
            {
                SendNewbieStep(1053);
            }
            else if (skillType == 7)
            {
                SendNewbieStep(1071);
            }
        }
        public static void PlayStory()
        {
            SendNewbieStep(106);
        }
        public static void BossBorn()
        {
            if (MeVo.instance.mapId == 20001)
            {
                SendNewbieStep(108);
            }
            else if (MeVo.instance.mapId == 20011)
            {
                SendNewbieStep(1122);
            }
        }
        public static void BossDead()
        {
            if (MeVo.instance.mapId == 20001)
            {
                SendNewbieStep(109);
            }
            else if (MeVo.instance.mapId == 20011)
            {
                SendNewbieStep(1123);
            }
        }

        public static void NpcDialogShow()
        {
            SendNewbieStep(112);
        }

        public static void MeStoryDead()
        {
            SendNewbieStep(1081);
        }

        public static void FirstCopyStoryEnd()
        {
            if (MeVo.instance.mapId == 20011)
            {
                SendNewbieStep(1121);
            }
        }
    }
}
