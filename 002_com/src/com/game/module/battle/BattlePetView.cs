/*
 * Shows the player's two pet groups in the battle HUD, each with two BattlePetItemView slots, and
 * lets the player switch which group fights. Init builds the 2×2 ItemList from the
 * group{n}/item{m} children. LingBaoGroupMode's update code 9001 triggers UpdateGroup, which
 * rebinds every slot from PetGroup, marks empty groups and highlights the group in nowPetGroup.
 * Clicking a group background runs OnChangeSelect, which checks several conditions and a shared
 * 30-second cooldown before sending the switch request; the display changes only when the update
 * comes back. Update refreshes the cooldown labels once a second, and the id-keyed methods route
 * HP and revive updates to the matching slot.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Trump;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.u3d.bases.display.character;

namespace com.game.module.battle
{
    public class BattlePetView : SimpleView
    {
        /// <summary>
        /// Seconds between group switches, measured with Time.realtimeSinceStartup, so time-scale
        /// changes do not stretch it.
        /// </summary>
        public const float ChangeCD = 30;

        private UISprite[] chuzhanArr;
        private UILabel[] qiehuanLab;

        /// <summary>
        /// The outer index is group-1 and the inner index is slot position-1; both lists hold two
        /// items after Init.
        /// </summary>
        public List<List<BattlePetItemView>> ItemList = new List<List<BattlePetItemView>>();
        /// <summary>
        /// For each group, true when every TrumpVo in it is null; UpdateGroup sets it, and it is
        /// used to block switching to that group and to hide it.
        /// </summary>
        public bool[] IsNullGroup = new bool[2];

        /// <summary>
        /// Starting at -ChangeCD lets the first switch pass the cooldown check at once: 5 s after
        /// startup, 5 - (-30) = 35 &gt; 30.
        /// </summary>
        public float lastChangeTime = -ChangeCD;
        /// <summary>
        /// 1-based number of the group shown as fighting; -1 until the first UpdateGroup.
        /// </summary>
        public int currGroup = -1;
        public List<BattlePetItemView> currSelectGroup;

        protected override void Init()
        {
            //初始化法宝位置
            UISprite ggg1 = FindInChild<UISprite>("group1/chuzhan");
            UISprite ggg2 = FindInChild<UISprite>("group2/chuzhan");
            chuzhanArr = new UISprite[2] { ggg1, ggg2 };
            UILabel lab1 = FindInChild<UILabel>("group1/lab_qiehuan");
            UILabel lab2 = FindInChild<UILabel>("group2/lab_qiehuan");
            qiehuanLab = new UILabel[2] { lab1, lab2 };
            //法宝组切换
            FindInChild<UIWidgetContainer>("group1/bg").onClick = (e) => { OnChangeSelect(1); };
            // The click callbacks pass 1-based group numbers, matching currGroup and nowPetGroup.
            FindInChild<UIWidgetContainer>("group2/bg").onClick = (e) => { OnChangeSelect(2); };

            //元婴成长法宝初始化 
            for (int group = 1; group <= 2; group++)
            {
                // Slots are created in group-then-position order, so ItemList[g-1][p-1] wraps the
                // child group{g}/item{p}.
                ItemList.Add(new List<BattlePetItemView>());
                for (int pos = 1; pos <= 2; pos++)
                {
                    GameObject go = FindChild(string.Format("group{0}/item{1}", group, pos));
                    BattlePetItemView beiv = new BattlePetItemView();
                    beiv.buildView(go);
                    ItemList[group - 1].Add(beiv);
                }
            }
        }

        //注册
        protected override void OnRegiest()
        {
            LingBaoGroupMode.Instance.dataUpdated += OnDataUpdated;
        }

        protected override void OnRemove()
        {
            // Removes the handler added in OnRegiest so the mode stops calling this view.
            LingBaoGroupMode.Instance.dataUpdated -= OnDataUpdated;
        }

        private void OnDataUpdated(object sender, int code)
        {
            switch (code)
            {
                // Only code 9001 is handled; every other code is ignored here.
                case 9001:
                    UpdateGroup();
                    break;
            }
        }

        /// <summary>
        /// Clicking the group already shown does nothing. The checks run in order: empty group,
        /// changed player body, a fully dead group on a map whose pet_revive is 0, then the
        /// cooldown.
        /// </summary>
        public void OnChangeSelect(int group)
        {
            if (currGroup != group)
            {
                if (IsNullGroup[group - 1])
                {
                    return;
                }

                if (AppMap.Instance.me.ChangedBody)
                {
                    MessageManager.Show(LanguageManager.GetWord("BattlePetView_100"));
                    return;
                }

                SysMapVo mapData = BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId);
                if (IsGroupDead(group) && mapData.pet_revive == 0)
                {
                    MessageManager.Show(LanguageManager.GetWord("BattlePetView_200"));
                    return;
                }

                float now = Time.realtimeSinceStartup;
                float spaceTime = now - lastChangeTime;
                if (spaceTime > ChangeCD)
                {
                    // The cooldown starts when the request is sent, not when the switch is
                    // confirmed; currGroup stays unchanged until UpdateGroup runs.
                    LingBaoGroupControl.Instance.SendChangeFightPetGroup(group);
                    lastChangeTime = now;
                }
                else
                {
                    // The message shows the remaining seconds truncated: 12.7 s after the last
                    // switch, 30 - 12.7 = 17.3 shows 17.
                    MessageManager.Show(((int) (ChangeCD - spaceTime)) + LanguageManager.GetWord("BattlePetView_300"));
                }
            }
        }

        private bool IsGroupDead(int group)
        {
            // A group counts as dead when each entry is null or has CurHp 0; an empty list also
            // counts as dead.
            List<TrumpVo> trumps = LingBaoGroupMode.Instance.PetGroup[group - 1];

            bool result = true;
            foreach (TrumpVo vo in trumps)
            {
                result = result && (vo == null || vo.CurHp == 0);
            }

            return result;
        }

        /**更新显示*/

        public void UpdateGroup()
        {
            int nowPetGroup = LingBaoGroupMode.Instance.nowPetGroup;
            // Returns early when the group has not changed, so slots are rebound only on an actual
            // switch.
            if (currGroup == nowPetGroup)
            {
                return;
            }

            currGroup = nowPetGroup;

            // Clears all four slots first, so any slot without a matching TrumpVo stays empty.
            ClearPetList();

            List<List<TrumpVo>> PetGroup = LingBaoGroupMode.Instance.PetGroup;

            for (int i = 0; i < chuzhanArr.Length; i++)
            {
                UISprite chuzhan = chuzhanArr[i];
                chuzhan.SetActive(false);
                IsNullGroup[i] = true;

                // Groups missing from PetGroup keep IsNullGroup true and are hidden below.
                if (PetGroup.Count > i)
                {
                    List<TrumpVo> trumps = PetGroup[i];
                    bool isNull = true;
                    for (int j = 0; j < trumps.Count; j++)
                    {
                        // Position j of PetGroup[i] lands in ItemList[i][j], which holds two
                        // slots.
                        BattlePetItemView item = ItemList[i][j];
                        TrumpVo trump = trumps[j];
                        isNull = trump == null && isNull;
                        item.setInfo(trump);
                        // Slots of the fighting group are selected; the other group's icons turn
                        // gray and cannot be clicked.
                        if (i == currGroup - 1)
                        {
                            item.select = true;
                        }
                        else
                        {
                            item.select = false;
                        }
                    }

                    IsNullGroup[i] = isNull;
                }

                UILabel qiehuanTxt = qiehuanLab[i];
                qiehuanTxt.SetActive(!IsNullGroup[i]);
                // Empty groups hide their whole group object, along with the cooldown label.
                FindChild("group" + (i + 1)).SetActive(!IsNullGroup[i]);
            }

            // Index currGroup-1 expects nowPetGroup to be 1 or 2. The fighting group shows its
            // marker and hides its cooldown label, so the label stays visible only on the other
            // group.
            chuzhanArr[currGroup - 1].SetActive(true);
            qiehuanLab[currGroup - 1].SetActive(false);
            // Zeroing lastUpdateTime makes the next Update refresh the labels right away.
            lastUpdateTime = 0;
        }

        float lastUpdateTime = 0;

        /// <summary>
        /// Hides the base Update instead of overriding it, so this version runs only when called
        /// through a BattlePetView reference.
        /// </summary>
        public new void Update()
        {
            float now = Time.realtimeSinceStartup;
            float spaceTime = now - lastChangeTime;
            // Labels are rewritten at most once a second, and only visible ones change: they show
            // the ready text once ChangeCD has passed, or the remaining whole seconds otherwise.
            if ((now - lastUpdateTime) > 1)
            {
                for (int i = 0; i < qiehuanLab.Length; i++)
                {
                    UILabel qiehuanTxt = qiehuanLab[i];
                    if (qiehuanTxt.gameObject.activeSelf)
                    {
                        if (spaceTime >= ChangeCD)
                        {
                            qiehuanTxt.text = LanguageManager.GetWord("BattlePetView_400");
                        }
                        else
                        {
                            qiehuanTxt.text = ((int) (ChangeCD - spaceTime)) + LanguageManager.GetWord("BattlePetView_500");
                        }
                    }
                }

                lastUpdateTime = now;
            }
        }

        //刷新血条
        public void UpdateHP()
        {
            // Each live pet of the player is matched to a slot by TrumpVo id; pets found in
            // neither group are skipped.
            List<PetDisplay> pets = AppMap.Instance.me.PetList;
            for (int i = 0; i < pets.Count; i++)
            {
                PetDisplay petDis = pets[i];
                TrumpVo trumpVo = petDis.GetMeVoByType<TrumpVo>();
                BattlePetItemView item = GetPetById((uint)trumpVo.Id);
                if (item != null)
                {
                    item.UpdateHp(trumpVo);
                }
            }
        }

        //气沉丹田 Begin
        public void ShowPetDead(uint id, int count)
        {
            BattlePetItemView item = GetPetById(id);
            if (item != null)
            {
                item.ShowPetDead(count);
            }
        }

        public void HidePetDead(uint id)
        {
            BattlePetItemView item = GetPetById(id);
            if (item != null)
            {
                item.HidePetDead();
            }
        }

        //气沉丹田倒计时
        public void UpdatePetRelive(uint id, float percent, int count)
        {
            BattlePetItemView item = GetPetById(id);
            if (item != null)
            {
                item.UpdatePetRelive(percent, count);
            }
        }

        /// <summary>
        /// Scans both groups and returns the first bound slot whose vo id matches, or null when
        /// none does.
        /// </summary>
        private BattlePetItemView GetPetById(uint id)
        {
            List<List<BattlePetItemView>> temp = ItemList;
            foreach (List<BattlePetItemView> list in temp)
            {

                foreach (BattlePetItemView beiv in list)
                {
                    if (beiv.vo != null && (uint)beiv.vo.Id == id)
                    {
                        return beiv;
                    }
                }
            }
            return null;
        }

        //清除宠物列表
        private void ClearPetList()
        {
            foreach (List<BattlePetItemView> list in ItemList)
            {
                foreach (BattlePetItemView beiv in list)
                {
                    // Passing null hides each slot's button, HP bar and overlay and deselects it.
                    beiv.setInfo(null);
                }
            }
        }

        //气沉丹田 End
    }
}
