/*
 * Loads the team panel prefab under a parent, fills three member slots from a team list, then sets
 * the buttons that depend on leadership. Update may arrive before loading finishes. In that case
 * it only stores the list, and Init replays it once the buttons are found. Leadership is
 * recomputed from the first entry on each update.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using com.game.manager;
using com.game.module.Guild.GuildFight;
using com.game.cmd;
using com.game.vo;

namespace com.game.module.Guild.GuildFight
{
    public class GuildFTeam
    {

        /// <summary>
        /// Kept so Init can draw data that arrived before loading finished; may be null.
        /// </summary>
        private List<PCustomDataType.PTeamMember> teamList;
        private bool isInit = false;
        private GameObject gameObject;
        private Button btn_q;
        private Button btn_c;
        /// <summary>
        /// Starts false, so the first button's caption is written only once the player becomes
        /// leader, and afterwards only when leadership changes.
        /// </summary>
        private bool MeIsLeader = false;

        public GuildFTeam(GameObject parentObj)
        {
            AssetManager.Instance.LoadAsset<GameObject>("UI/Guild/FTeam.assetbundle", (obj) => 
            {
                // If the parent is gone or loading failed, isInit stays false and Update only
                // stores data.
                if (parentObj != null && obj != null)
                {
                    gameObject = NGUITools.AddChild(parentObj, obj);
                    Init(gameObject);
                }
            }, null,true,true);
        }

        private void Init(GameObject obj)
        {
            btn_q = NGUITools.FindInChild<Button>(gameObject, "btn_q");
            btn_c = NGUITools.FindInChild<Button>(gameObject, "btn_c");
            isInit = true;
            Update(teamList);
        }

        public void Update(List<PCustomDataType.PTeamMember> teamList)
        {
            this.teamList = teamList;
            if (isInit == true)
            {
                // Missing entries or a null list show as empty slots; entries past the third are
                // ignored.
                for (int i = 0; i < 3; i++)
                {
                    if (teamList != null && i < teamList.Count)
                    {
                        UpdateTeamMember(teamList[i], i);
                    }
                    else
                    {
                        UpdateTeamMember(null, i);
                    }
                }
                bool b = false;
                if (teamList != null && teamList.Count > 0)
                {
                    b = teamList[0].id == MeVo.instance.Id;
                }
                if (b != MeIsLeader)
                {
                    if (b == true)
                    {
                        btn_q.label.text = LanguageManager.GetWord("GuildFTeam_100");
                    }
                    else
                    {
                        btn_q.label.text = LanguageManager.GetWord("GuildFTeam_200");
                    }
                    MeIsLeader = b;
                }
                // Set on every update, unlike the caption, which changes only when leadership
                // flips.
                btn_c.SetActive(MeIsLeader);
            }
        }

        private void UpdateTeamMember(PCustomDataType.PTeamMember pMember, int index)
        {
            // Children are found by slot index; for example, index 2 looks up 2/ico, 2/name and
            // 2/zhanli.
            UISprite ico = NGUITools.FindInChild<UISprite>(gameObject, index + "/ico");
            UILabel lable_name = NGUITools.FindInChild<UILabel>(gameObject, index + "/name");
            UILabel lable_zhanli = NGUITools.FindInChild<UILabel>(gameObject, index + "/zhanli");
            if (pMember == null)
            {
                ico.spriteName = null;
                // NGUI colour markup greys the placeholder name to mark the slot empty.
                lable_name.text = "[a3a3a3]" + LanguageManager.GetWord("GuildFTeam_300");
                NGUITools.SetActive(lable_zhanli, false);
            }
            else
            {
                ico.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
                // The job value with 1 appended; for example, job 3 gives sprite 31.
                ico.spriteName = pMember.job + "1";
                lable_name.text = pMember.name;
                NGUITools.SetActive(lable_zhanli, true);
                lable_zhanli.text = pMember.fight.ToString();
            }
            
        }
    }

}
