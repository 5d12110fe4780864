/*
 * Loads the story script once, finds the story whose trigger equals a given entry, and plays its
 * steps one by one in a coroutine. TriggerStory loads and matches. Play parses the steps, opens
 * StoryView and waits on each step's CanInterrupt, skip or stop. It then cleans up every started
 * step, closes the view, raises STORY_END and calls back. Skip and StopStory come from the view's
 * clicks and only set flags that the wait loop reads.
 */
using System.Collections;
using System.Collections.Generic;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.u3d.bases.display;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 剧情：脚本 Xml/Story.assetbundle 中每个 root>0>story 有触发条件(@type 与 condition)和按序执行的 action。
    /// 触发时依次 Run 每个步骤，等它 CanInterrupt(或被点击跳过)再走下一步；FORCE_STOP_STORY 立即结束。
    /// </summary>
    public class StoryMode : BaseMode<StoryMode>
    {
        public const string STORY_URL = "Xml/Story.assetbundle";
        /// <summary>
        /// The constructor listens for this code on its own dataUpdated, so raising it has the same
        /// effect as StopStory.
        /// </summary>
        public readonly int FORCE_STOP_STORY = 1;
        public readonly int STORY_END = 2;

        /// <summary>
        /// Set per story from its roleGoActive and petGoActive attributes; only the exact text
        /// "true" turns them on.
        /// </summary>
        public bool RoleGoActive;
        public bool PetGoActive;
        public bool IsPlaying;
        /// <summary>
        /// Null until the script is loaded. A failed load leaves an empty list, so later triggers
        /// do not reload and simply find no story.
        /// </summary>
        private XMLNodeList stories;
        /// <summary>
        /// Maps a key to a player role id. A missing key reads as 0, which GetDisplay treats as no
        /// special role.
        /// </summary>
        private readonly Dictionary<string, ulong> specialRoles = new Dictionary<string, ulong>();
        /// <summary>
        /// Rebuilt at the start of each Play from that story's create steps. A repeated id keeps
        /// the later step.
        /// </summary>
        private readonly Dictionary<string, CreateAction> createActions = new Dictionary<string, CreateAction>();
        /// <summary>
        /// The step being waited on. The wait loop in Play reads skip and stop, and skip is reset
        /// before each step.
        /// </summary>
        private BaseAction current;
        private bool skip;
        private bool stop;

        public StoryMode()
        {
            dataUpdated += delegate(object sender, int code) {
                if (code == FORCE_STOP_STORY)
                {
                    stop = true;
                }
            };
        }

        public void SetSpecialRole(string key, ulong roleId)
        {
            specialRoles[key] = roleId;
        }

        public ulong GetSpecialRole(string key)
        {
            ulong roleId;
            specialRoles.TryGetValue(key, out roleId);
            return roleId;
        }

        public CreateAction GetCreateAction(string createId)
        {
            CreateAction action;
            createActions.TryGetValue(createId, out action);
            return action;
        }

        /// <summary>
        /// -1 主角，-2 剧情宠物，特殊角色，剧情中创建/找到的角色
        /// </summary>
        public BaseDisplay GetDisplay(string id)
        {
            // Lookup order: -1 is the hero, -2 the story pet, then special roles, then a role
            // spawned by a create step of the playing story.
            if ("-1" == id)
            {
                return AppMap.Instance.me;
            }
            if ("-2" == id)
            {
                return AppMap.Instance.me.StroyPetDisplay;
            }
            ulong roleId = GetSpecialRole(id);
            if (roleId > 0)
            {
                return AppMap.Instance.GetPlayer(roleId.ToString());
            }
            CreateAction action = GetCreateAction(id);
            if (action == null)
            {
                return null;
            }
            BaseDisplay display = AppMap.Instance.GetMonster(action.MonsterId);
            // Falls back to an NPC display by parsing the same id as a number.
            return display ?? AppMap.Instance.GetNpcDisplay(uint.Parse(action.MonsterId));
        }

        /// <summary>
        /// 播放与 entry 相等的剧情，播完(或没有该剧情)时回调
        /// </summary>
        public void TriggerStory(ScriptBaseEntry entry, Callback callback)
        {
            if (stories == null)
            {
                AssetManager.Instance.LoadAsset<TextAsset>(STORY_URL, delegate(TextAsset text) {
                    XMLNode root = text == null ? null : XMLParser.Parse(text.text);
                    stories = (root == null ? null : root.GetNodeList("root>0>story")) ?? new XMLNodeList();
                    // Calls itself again once loaded. stories is now non-null, so this call goes
                    // straight to matching.
                    TriggerStory(entry, callback);
                });
                return;
            }
            foreach (XMLNode node in stories)
            {
                // Types the factory does not know give null and are skipped.
                ScriptBaseEntry storyEntry = StoryFactory.GetEntry(node.GetValue("@type"));
                if (storyEntry != null)
                {
                    storyEntry.ParseNode(node);
                    // The first story whose parsed trigger equals entry plays. For example, if two
                    // stories share a trigger, only the earlier one in the file runs.
                    if (storyEntry.Equals(entry))
                    {
                        CoroutineManager.StartCoroutine(Play(node, callback), true);
                        return;
                    }
                }
            }
            // With no match, the caller is still called back right away.
            if (callback != null)
            {
                callback();
            }
        }

        private IEnumerator Play(XMLNode node, Callback callback)
        {
            IsPlaying = true;
            stop = false;
            RoleGoActive = node.GetValue("@roleGoActive") == "true";
            PetGoActive = node.GetValue("@petGoActive") == "true";
            createActions.Clear();
            List<BaseAction> actions = new List<BaseAction>();
            // Unknown step types are dropped; the rest keep script order.
            foreach (XMLNode child in node.GetNodeList("action") ?? new XMLNodeList())
            {
                BaseAction action = StoryFactory.GetAction(child.GetValue("@type"));
                if (action != null)
                {
                    action.ParseNode(child);
                    actions.Add(action);
                    CreateAction create = action as CreateAction;
                    if (create != null)
                    {
                        createActions[create.CreateId] = create;
                    }
                }
            }
            Singleton<StoryView>.Instance.OpenView();
            // Waits until the view's object exists, or stops waiting if the view was closed
            // meanwhile.
            while (Singleton<StoryView>.Instance.IsOpened && Singleton<StoryView>.Instance.gameObject == null)
            {
                yield return null;
            }
            List<BaseAction> played = new List<BaseAction>();
            foreach (BaseAction action in actions)
            {
                // Checked before each step, so a stop or a closed view skips all remaining steps.
                if (stop || !Singleton<StoryView>.Instance.IsOpened)
                {
                    break;
                }
                current = action;
                skip = false;
                // Only started steps are recorded, so cleanup never touches steps that never ran.
                played.Add(action);
                action.Run();
                // Polled once per frame; some steps advance their work inside CanInterrupt.
                while (!stop && !skip && !action.CanInterrupt)
                {
                    yield return null;
                }
            }
            foreach (BaseAction action in played)
            {
                // Each step gets Stop, AfterPlayed and Clear in that order, with steps taken in
                // start order.
                action.Stop();
                action.AfterPlayed();
                action.Clear();
            }
            current = null;
            IsPlaying = false;
            Singleton<StoryView>.Instance.CloseView();
            // Listeners learn the story ended before the caller's callback runs.
            DataUpdate(STORY_END);
            if (callback != null)
            {
                callback();
            }
        }

        /// <summary>
        /// 点击：跳过可手动切换的当前步骤
        /// </summary>
        public void Skip()
        {
            // A click can skip only steps that allow manual switching, such as talk lines.
            if (current != null && current.MannualSwitch && current.CanMannualSwitch)
            {
                skip = true;
            }
        }

        public void StopStory()
        {
            stop = true;
        }
    }
}
