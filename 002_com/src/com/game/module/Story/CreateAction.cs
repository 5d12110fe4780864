/*
 * Spawns a story monster at given coordinates and loads its dialogue bust alongside it; the step
 * ends once both loads report back. StoryMode keeps these actions by CreateId, and other steps use
 * them to find the spawned display, its name and its bust. Clear removes the monster and hides the
 * bust when the story ends.
 */
using System;
using com.game;
using com.game.vo;
using com.u3d.bases.display;
using Com.Game.Module.NPCBust;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 剧情中创建一个怪物(id、monsterId、x、y)，并加载它的对话半身像；找怪/找 NPC 的步骤复用这些字段。
    /// </summary>
    public class CreateAction : BaseAction
    {
        public const string RESOURCE_MONSTER = "monster";
        public const string RESOURCE_NPC = "npc";
        /// <summary>
        /// Shared across all instances, so each spawned story monster gets its own Id. Ids start at
        /// 900000 and rise by one per Run.
        /// </summary>
        private static uint nextId = 900000;

        protected string resourceType = RESOURCE_MONSTER;
        protected string createId;
        protected uint sysRoleId;
        protected uint monsterId;
        protected bool modelLoaded;
        protected bool bustLoaded;
        protected GameObject bustGo;
        private float x;
        private float y;

        public string CreateId
        {
            get { return createId; }
        }

        public string MonsterId
        {
            get { return monsterId.ToString(); }
        }

        public bool IsMonster
        {
            get { return resourceType == RESOURCE_MONSTER; }
        }

        public GameObject Bust
        {
            get { return bustGo; }
        }

        protected string bustUrl
        {
            // For example, sysRoleId 1001 as a monster gives UI/Bust/monster_1001.assetbundle.
            get { return "UI/Bust/" + resourceType + "_" + sysRoleId + ".assetbundle"; }
        }

        public override bool CanInterrupt
        {
            // Both flags are set by load callbacks, so the step waits until the model and the bust
            // are both ready.
            get { return modelLoaded && bustLoaded; }
        }

        public string Name
        {
            get
            {
                // Monsters are found by the runtime id string and NPCs by sysRoleId. The result is
                // empty when the display is gone.
                BaseDisplay display = IsMonster ? (BaseDisplay)AppMap.Instance.GetMonster(MonsterId) : AppMap.Instance.GetNpcDisplay(sysRoleId);
                return display == null ? string.Empty : display.GetVo().Name;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            createId = node.GetValue("@id");
            // The monsterId attribute holds the config role id, not the runtime id later kept in
            // the monsterId field.
            sysRoleId = uint.Parse(node.GetValue("@monsterId"));
            x = Convert.ToSingle(node.GetValue("@x"), System.Globalization.CultureInfo.InvariantCulture);
            y = Convert.ToSingle(node.GetValue("@y"), System.Globalization.CultureInfo.InvariantCulture);
        }

        public override void Run()
        {
            MonsterVo vo = new MonsterVo();
            vo.Id = nextId++;
            vo.monsterId = sysRoleId;
            vo.X = x;
            vo.Y = y;
            vo.ModelLoadCallBack = delegate(BaseDisplay display) { modelLoaded = true; };
            AppMap.Instance.CreateMonster(vo);
            // Runtime id used later by Name, Remove and StoryMode.GetDisplay to find this monster.
            monsterId = MonsterVo.long2int(vo.Id);
            NPCBustMgr.Instance.GetBust(bustUrl, BustLoaded, resourceType + "_" + sysRoleId);
        }

        protected void BustLoaded(GameObject bust)
        {
            bustGo = bust;
            bustLoaded = true;
        }

        public void Remove()
        {
            // Does nothing if the monster was never created or is already gone.
            BaseDisplay display = AppMap.Instance.GetMonster(MonsterId);
            if (display != null)
            {
                AppMap.Instance.remove(display);
            }
        }

        public override void Clear()
        {
            Remove();
            if (null != bustGo)
            {
                // The bust is only hidden, not destroyed.
                bustGo.SetActive(false);
            }
        }
    }
}
