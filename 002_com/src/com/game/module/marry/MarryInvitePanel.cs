/*
 * Fills a scrollable NGUI grid with wedding invite candidates from a list of MarryInviteData.
 * Existing child rows are reused by their index name and extra rows are cloned, while rows beyond
 * the list are hidden. Each row's button is set from the entry's state and calls
 * MarryControl.InvitePlayer for that player's id.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
namespace com.game.module.marry
{
    public class MarryInvitePanel
    {

        public GameObject gameObject;

        /// <summary>
        /// With a null or empty path this returns the component on the panel's root object instead
        /// of searching children.
        /// </summary>
        public T FindInChild<T>(string path = null) where T : Component
        {
            if (string.IsNullOrEmpty(path))
            {
                return gameObject.GetComponent<T>();
            }
            return NGUITools.FindInChild<T>(gameObject,path);
        }
        /// <summary>
        /// Returns null when no child exists at the path, which SetData uses to decide whether to
        /// clone a new row.
        /// </summary>
        public GameObject FindChild(string path)
        {
            if (gameObject.transform.Find(path))
            {
                return gameObject.transform.Find(path).gameObject;
            }
            return null;
        }
        public void SetData(List<MarryInviteData> list)
        {
            UIGrid table = FindInChild<UIGrid>("scroll/grid");
            GameObject copyItem = null;
            // The loop runs up to the larger of the child count and the list length. With 3 rows
            // and 5 entries, rows 0 to 2 are reused and rows 3 and 4 are cloned. With 5 rows and 3
            // entries, rows 3 and 4 are hidden.
            for (int i = 0; i < table.transform.childCount || i < list.Count; i++)
            {
                GameObject item = FindChild("scroll/grid/" + i);
                if (i<list.Count)
                {
                    MarryInviteData data = list[i];
                    if (item == null)
                    {
                        // A missing row is cloned from copyItem, the most recently found existing
                        // row.
                        item = NGUITools.AddChild(table.gameObject, copyItem);
                    }
                    else
                    {
                        copyItem = item;
                    }
                    item.SetActive(true);
                    // Naming the row by its index lets the next SetData call find it at
                    // "scroll/grid/" + i.
                    item.name = i.ToString();
                    NGUITools.FindInChild<UILabel>(item, "name").text = data.txt;
                    NGUITools.FindInChild<UILabel>(item, "lv").text = data.lvl.ToString();
                    UISprite head = NGUITools.FindInChild<UISprite>(item, "head");
                    head.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    head.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(data.job);
                    NGUITools.SetSpriteGray(head,!data.isOnline);

                    Button btn = NGUITools.FindInChild<Button>(item, "btn_ok");
                    // State 0 shows an enabled invite button, state 1 hides it, and state 2 leaves
                    // it visible but disabled with a different label.
                    btn.isEnabled = (data.state == 0);
                    btn.SetActive(!(data.state == 1));
                    // The id is copied to a local so each row's click delegate captures its own
                    // player's id.
                    ulong id = data.id;
                    if (data.state == 0)
                    {
                        btn.onClick = delegate(GameObject obj)
                        {
                            Singleton<MarryControl>.Instance.InvitePlayer(id);
                        };
                        btn.label.text = LanguageManager.GetWord("MarryInvitePanel_100");
                    }
                    else if (data.state == 2)
                    {
                        btn.label.text = LanguageManager.GetWord("MarryInvitePanel_200");
                    }
                }
                else
                {
                    item.SetActive(false);
                }
            }
            // Reposition re-lays out the grid after rows have been added, activated or hidden.
            table.Reposition();
        }
        
    }
    public class MarryInviteData
    {
        public byte job; //职业
        public string txt; //名称
        public byte state;//0可邀请，1被邀请，2回应邀请
        public ulong id;//玩家ID
        public int lvl;//等级
        public bool isOnline;//是否在线
    }
}
