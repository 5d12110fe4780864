/*
 * Defines the trigger conditions a story can wait on, each read from the condition child nodes of
 * an XML script node and compared through Equals. Each subclass parses its own attributes after
 * its parent's and narrows equality in the same layered way: the parent comparison must pass, then
 * the subclass compares its own fields. The leaf classes finally require the other object to be of
 * their own type.
 */
using System;
using System.Collections;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 脚本剧情对象基类
    /// </summary>
    public class ScriptBaseSceneEntry : ScriptBaseEntry
    {
        public string SceneId;


        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            //解析场景Id
            ArrayList list = node.GetNodeList("condition");
            // Every condition node is scanned and the last one carrying sceneId wins; nodes
            // without the attribute leave SceneId unchanged, so it stays null if none has it.
            foreach (XMLNode child in list)
            {
                string sStr = child.GetValue("@sceneId");
                if (sStr != null)
                {
                    SceneId = sStr;
                }
            }
        }

        /// <summary>
        /// 重写默认比较方法
        /// </summary>
        public override bool Equals(object other)
        {
            // Matches only when the base comparison passes and the other object is a scene entry
            // with the same SceneId; two null ids also count as equal.
            if (base.Equals(other))
            {
                ScriptBaseSceneEntry o = other as ScriptBaseSceneEntry;
                if (null != o)
                {
                    return  (this.SceneId == o.SceneId);
                }
                return false;
            }
            return false;
        }
    }

    public class ScriptBorn : ScriptBaseSceneEntry
    {
        public string monsterId;

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            //解析怪物Id
            ArrayList list = node.GetNodeList("condition");
            // Only the first condition node is read here: its monsterId is kept even when null,
            // and later nodes are ignored.
            foreach (XMLNode child in list)
            {
                monsterId = child.GetValue("@monsterId");
                break;
            }
        }

        public override bool Equals(object other)
        {
            // Adds the monster id to the scene comparison, so two born entries in scene 1001 with
            // monsters 7 and 8 do not match.
            return base.Equals(other) && other is ScriptBorn && (this.monsterId == (other as ScriptBorn).monsterId);
        }
    }

    /// <summary>
    /// 根据用户进入某个场景进行调用
    /// </summary>
    public class ScriptEnterSceneEntry : ScriptBaseSceneEntry
    {


        /// <summary>
        /// 重写默认比较方法
        /// </summary>
        public override bool Equals(object other)
        {
            if (base.Equals(other))
            {
                // The type test keeps an enter entry from matching an exit entry with the same
                // SceneId.
                return other is ScriptEnterSceneEntry;
            }
            return false;
        }
    }

    /// <summary>
    /// 退出某个场景
    /// </summary>
    public class ScriptExitSceneEntry : ScriptBaseSceneEntry
    {


        /// <summary>
        /// 重写默认比较方法
        /// </summary>
        public override bool Equals(object other)
        {
            if (base.Equals(other))
            {
                // Same pattern as the enter entry: the scene must match and the other object must
                // also be an exit entry.
                return other is ScriptExitSceneEntry;
            }
            return false;
        }
    }

    /// <summary>
    /// 脚本停留基类
    /// </summary>
    public class ScriptBaseStageEntry : ScriptBaseSceneEntry
    {

        /// <summary>
        /// 停留Id
        /// </summary>
        public string StageId;

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            //解析停留Id
            ArrayList list = node.GetNodeList("condition");
            // The stage id is read from the same condition nodes as the scene id, again with the
            // last non-null value winning, so a stage entry matches only when both ids agree.
            foreach (XMLNode child in list)
            {
                string sStr = child.GetValue("@stageId");
                if (sStr != null)
                {
                    StageId = sStr;
                }
            }
        }

        /// <summary>
        /// 重写默认比较方法
        /// </summary>
        public override bool Equals(object other)
        {
            if (base.Equals(other))
            {
                ScriptBaseStageEntry o = other as ScriptBaseStageEntry;
                if (null != o)
                {
                    return (this.StageId == o.StageId);
                }
                return false;
            }
            return false;
        }
    }

    /// <summary>
    /// 启动停留
    /// </summary>
    public class ScriptStartStageEntry : ScriptBaseStageEntry
    {


        /// <summary>
        /// 重写默认比较方法
        /// </summary>
        public override bool Equals(object other)
        {
            if (base.Equals(other))
            {
                return other is ScriptStartStageEntry;
            }
            return false;
        }
    }


    /// <summary>
    /// 打怪停留
    /// </summary>
    public class ScriptFightStageEntry : ScriptBaseStageEntry
    {
        /// <summary>
        /// 实例化怪物Id
        /// </summary>
        public string MonsterId;

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            //解析怪物Id
            ArrayList list = node.GetNodeList("condition");
            // A fight stage therefore needs scene, stage and monster ids all equal before Equals
            // returns true.
            foreach (XMLNode child in list)
            {
                string sStr = child.GetValue("@monsterId");
                if (sStr != null)
                {
                    MonsterId = sStr;
                }
            }
        }

        /// <summary>
        /// 重写默认比较方法
        /// </summary>
        public override bool Equals(object other)
        {
            if (base.Equals(other))
            {
                ScriptFightStageEntry o = other as ScriptFightStageEntry;
                if (null != o)
                {
                    return (this.MonsterId == o.MonsterId);
                }
                return false;
            }
            return false;
        }
    }


    /// <summary>
    /// 结束停留
    /// </summary>
    public class ScriptEndStageEntry : ScriptBaseStageEntry
    {


        /// <summary>
        /// 重写默认比较方法
        /// </summary>
        public override bool Equals(object other)
        {
            if (base.Equals(other))
            {
                return other is ScriptEndStageEntry;
            }
            return false;
        }
    }


    public class ScriptBaseTaskEntry : ScriptBaseEntry
    {
        /// <summary>
        /// 物品Id或任务Id
        /// </summary>
        public string TaskId;


        public override void ParseNode(XMLNode node)
        {
            ArrayList list = node.GetNodeList("condition");
            // Each condition node overwrites TaskId unconditionally, so the last node decides, and
            // one without a value attribute sets it to null.
            foreach (XMLNode child in list)
            {
                this.TaskId = child.GetValue("@value");
            }
        }

        /// <summary>
        /// 重写默认比较方法
        /// </summary>
        public override bool Equals(object other)
        {
            if (base.Equals(other))
            {
                ScriptBaseTaskEntry o = other as ScriptBaseTaskEntry;
                if (null != o)
                {
                    // The id stands for either a task or an item and is compared as a plain
                    // string, so "12" and "012" differ.
                    return ( this.TaskId == o.TaskId);
                }
                return false;
            }
            return false;
        }
    }

    /// <summary>
    /// 领取某个任务或物品
    /// </summary>
    public class ScriptReveiveTaskEntry : ScriptBaseTaskEntry
    {

        /// <summary>
        /// 重写默认比较方法
        /// </summary>
        public override bool Equals(object other)
        {
            if (base.Equals(other))
            {
                // Receive and finish entries with the same TaskId stay distinct through this type
                // test.
                return other is ScriptReveiveTaskEntry;
            }
            return false;

        }
    }



    /// <summary>
    /// 完成某个任务或物品
    /// </summary>
    public class ScriptFinishTaskEntry : ScriptBaseTaskEntry
    {

        /// <summary>
        /// 重写默认比较方法
        /// </summary>
        public override bool Equals(object other)
        {
            if (base.Equals(other))
            {
                return other is ScriptFinishTaskEntry;
            }

            return false;
        }
    }
    /// <summary>
    /// 到达某个等级
    /// </summary>
    public class ScriptLevelUpEntry : ScriptBaseEntry
    {

        /// <summary>
        /// 重写默认比较方法
        /// </summary>
        public override bool Equals(object other)
        {
            if (base.Equals(other))
            {
                // Only the base comparison and the type are checked; this class parses and
                // compares no level value of its own.
                return other is ScriptLevelUpEntry;
            }

            return false;
        }
    }


    public class ScriptMarry : ScriptBaseSceneEntry
    {
        public override bool Equals(object other)
        {
            // Any two marriage entries match regardless of SceneId or the base comparison, even
            // though SceneId is still parsed from the XML.
            return other is ScriptMarry;
        }
    }
}
