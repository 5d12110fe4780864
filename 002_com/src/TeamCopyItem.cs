/*
 * Displays one team dungeon entry in a list and turns its clicks into actions. Set calls Init,
 * which finds the child widgets once and wires the clicks. Set then loads the map and team dungeon
 * configs by the server entry's id. It asks TeamCopyMode whether the entry is open and fills the
 * reward icons, monster heads and either the fight and times labels or a lock reason. A click on
 * an open entry hands this item to TeamCopyView. A click on a locked entry shows the stored
 * reason. The first-kill button asks TeamCopyMode for first-kill info, using the id of the config
 * Set loaded.
 */
using System.Collections.Generic;

using UnityEngine;

using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.utils;
using Proto;
using Com.Game.Module.Manager;
using com.game.consts;
using com.game.vo;
using com.game.Public.Confirm;
using com.game.Public.Message;
using System.Collections.Generic;
using com.game.manager;

using com.game.module.test;

using Com.Game.Module.Role;
using com.game.data;
using UnityEngine;

using System.Security.Cryptography;
using com.game.Public.Confirm;

using Com.Game.Module.Chat;
using com.game.module.test;


using com.game.module.fight.vo;

using Com.Game.Module.Waiting;
using Com.Game.Module.TeamCopy;
using Com.Game.Utils;
using com.game.module.Task;
using Proto;
using com.game.vo;
using Com.Game.Module.Arena;

public class TeamCopyItem : MonoBehaviour
{
    private UnityEngine.Camera uiCamera;

    /// <summary>
    /// Loaded in Set from the team dungeon table using the server entry's id. FirstKillOnClick
    /// reads its id, so Set must run before that button is used.
    /// </summary>
    public SysTeamDungeonVo TeamCopyVo { get; set; }

    private Button btnFirstKill;

    private UILabel labMapName;
    private UILabel labCondition;
    private UILabel labFight;
    private UILabel labTime;

    private List<ItemContainer> rewards;
    private List<MonsterContainer> monsters;
    private UISprite sprSelect;


    /// <summary>
    /// Guards the widget lookup so it runs once per component. IsOpen is still reset on every Init
    /// call.
    /// </summary>
    private bool isInit = false;

    private Button btnCopy;

    /// <summary>
    /// Starts at 100, but Set overwrites it with the map config's fight_capacity before it is
    /// shown.
    /// </summary>
    public int NeedFight = 100;

    public bool IsOpen { get; set; }

    /// <summary>
    /// Holds the text from whichever open check last wrote it. It is shown in labCondition and
    /// again as the error when a locked entry is clicked.
    /// </summary>
    private string tip = string.Empty;

    public void Init()
    {
        if (isInit == false)
        {
            uiCamera = Singleton<MapControl>.Instance.MyCamera.UiCamera;
            btnFirstKill = NGUITools.FindInChild<Button>(this.gameObject, "firstkill");
            btnFirstKill.onClick = FirstKillOnClick;

            btnCopy = this.gameObject.GetComponent<Button>();
            btnCopy.onClick = CopyItemOnClick;

            labMapName = NGUITools.FindInChild<UILabel>(this.gameObject, "mapname");
            labCondition = NGUITools.FindInChild<UILabel>(this.gameObject, "condition");
            labFight = NGUITools.FindInChild<UILabel>(this.gameObject, "fight");
            labTime = NGUITools.FindInChild<UILabel>(this.gameObject, "time");
            sprSelect = NGUITools.FindInChild<UISprite>(this.gameObject, "selected");
            NGUITools.SetActive(sprSelect, false);

            rewards = new List<ItemContainer>();
            monsters = new List<MonsterContainer>();
            // There are exactly three monster slots and three reward slots. The prefab needs
            // children named monster1..3/touxiang and item1..3. AddMissingComponent reuses a
            // component that is already attached.
            for (int i = 1; i <= 3; i++)
            {
                MonsterContainer monster = NGUITools.AddMissingComponent<MonsterContainer>(NGUITools.FindChild(this.gameObject, "monster" + i + "/touxiang"));
                monster.Init();
                monster.gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                monsters.Add(monster);

                GameObject item1 = NGUITools.FindChild(this.gameObject, "item" + i);
                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(item1);
                item.initContainer();
                item.gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                rewards.Add(item);
            }
            
        }
        isInit = true;
        IsOpen = false;
    }

    /// <summary>
    /// Init is called first, so Set is safe as the first call on a fresh item. Each later call
    /// refreshes every widget from the new entry.
    /// </summary>
    public void Set(PCustomDataType.PTeamDungeon info)
    {
        Init();

        this.gameObject.SetActive(true);

        // Both lookups use the same info.id, so the map table and the team dungeon table are
        // expected to share ids.
        SysMapVo mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(info.id);
        TeamCopyVo = BaseDataMgr.instance.GetDataById<SysTeamDungeonVo>(info.id);
        NeedFight = mapVo.fight_capacity;

        tip = string.Empty;
        IsOpen = false;
        // Because of &&, preMapFinished runs only if lvEnough passes. So tip ends up with
        // lvEnough's text when the level check fails, and with preMapFinished's text otherwise.
        if (TeamCopyMode.Instance.lvEnough(info.id, out tip) && TeamCopyMode.Instance.preMapFinished(info.id, out tip))
        {
            IsOpen = true;
        }
        
        labMapName.text = mapVo.name;

        // 奖励道具
        int[] rewardList = StringUtils.GetArrayStringToInt(TeamCopyVo.reward_show);
        // Each parsed reward id fills one of the three slots in order, and ids past the third are
        // ignored. For example, a parsed list [a, b] fills slots 0 and 1, and slot 2 gets the
        // empty icon.
        for (int i = 0; i < rewards.Count; i++ )
        {
            if(rewardList.Length > i)
            {
                Singleton<ItemManager>.Instance.InitItem(rewards[i], (uint)rewardList[i], ItemType.BaseGoods);
                rewards[i].setGoods((uint)rewardList[i]);
            }
            else
            {
                Singleton<ItemManager>.Instance.InitItem(rewards[i], Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
            }
        }

        int[] monList = StringUtils.GetArrayStringToInt(TeamCopyVo.mon);
        // Slots without a monster id are hidden rather than cleared. A list of two ids shows two
        // heads and hides the third.
        for (int i = 0; i < monsters.Count;i++ )
        {
            if(monList.Length > i)
            {
                monsters[i].SetActive(true);
			    monsters[i].setMonster((uint)monList[i], ViewLayer.TopUILabyer);
            }
            else
            {
                monsters[i].SetActive(false);
            }
        }

        if(IsOpen == true)
        {
            ShowSpriteGray(false);
            NGUITools.SetActive(labCondition, false);

            NGUITools.SetActive(labFight, true);
            labFight.text = LanguageManager.GetWord("TeamCopyItem_100") + NeedFight;

            NGUITools.SetActive(labTime, true);
            // Shows the remaining runs over the total. For example, totalTimes 3 and useTimes 1
            // give "2/3".
            labTime.text = LanguageManager.GetWord("TeamCopyItem_200") + (info.totalTimes - info.useTimes) + "/" + info.totalTimes;
        }
        else
        {
            ShowSpriteGray(true);
            NGUITools.SetActive(labCondition, true);
            labCondition.text = tip;

            NGUITools.SetActive(labFight, false);
            NGUITools.SetActive(labTime, false);
        }
        
    }

    /// <summary>
    /// Tints the child "icon" sprite of every reward and monster container. true gives a dark gray
    /// (0.27 on each color channel) and false gives white. Containers without an "icon" child are
    /// skipped.
    /// </summary>
    private void ShowSpriteGray(bool value)
    {
        Color color = value?new Color(0.266666679f, 0.266666679f, 0.266666679f, 1):Color.white;

        UISprite sprite;
        for (int i = 0; i < rewards.Count;i++ )
        {
            sprite = NGUITools.FindInChild<UISprite>(rewards[i].gameObject, "icon");
            if(sprite != null)
            {
                sprite.color = color;
            }
        }

        for (int i = 0; i < monsters.Count; i++)
        {
            sprite = NGUITools.FindInChild<UISprite>(monsters[i].gameObject, "icon");
            if (sprite != null)
            {
                sprite.color = color;
            }
        }
    }

    /// <summary>
    /// Only toggles the highlight sprite. Which item is selected is tracked by the caller.
    /// </summary>
    public void Selected(bool value)
    {
        NGUITools.SetActive(sprSelect, value);
    }

    private void FirstKillOnClick(GameObject go)
    {
        // 首杀队信息 49-11
        TeamCopyMode.Instance.FirstKillerInfo((uint)TeamCopyVo.id);
    }


    /// <summary>
    /// Open entries go to TeamCopyView.ClickSelectItem with this item. Locked ones show the reason
    /// that Set stored in tip.
    /// </summary>
    private void CopyItemOnClick(GameObject go)
    {
        if (IsOpen == true)
        {
            TeamCopyView.Instance.ClickSelectItem(this);
        }
        else
        {
            MessageManager.ShowError(tip);
        }
    }

    void Update()
    {
    }

}
