/*
 * Drives one guardian entry on the guard screen. setVo takes a SysGuardVo, builds the equip-bonus
 * text, caches the fight points and starts loading the 3D model. UpdateState then works out an
 * unlock state from GuardSpriteMode's guard info and the player's state level. Setting that state
 * shows or hides the labels and the action button, and the button either asks to unlock for a
 * price or requests equipping. The loaded model is parented under a spinnable container, and the
 * owner can hide it, measure its distance from the screen centre, read its fight point share and
 * dispose it. setVo must run before UpdateState, because both read guardVO.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.utils;
using Proto;
using System;
using com.game.vo;
using com.game.consts;
using com.game.module.test;
using com.game.module.map;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.StateLevel;
using com.u3d.bases.display;

namespace com.game.module.GuardSprite
{
    public class GuardSpriteItem : MonoBehaviour
    {
        UILabel lab_active;
        UILabel lab_title;
        Button btn_state;
        UILabel lab_EquiptAttr;
        UILabel lab_activeAttr;
        UILabel lab_price;
        UILabel lab_desc;

        SysGuardVo guardVO;

        /// <summary>
        /// Model display for the current guard; LoadModel replaces it each time and Dispose
        /// releases it.
        /// </summary>
        GuardDisplay guardDisplay;

        SpinWithMouse modelSpin;

        Button modelContianer;
        Button btn_left;
        Button btn_right;

        /// <summary>
        /// Equip-bonus text built once in setVo and reused by every state that shows
        /// lab_EquiptAttr.
        /// </summary>
        string equiptAttrStr;

        //是否显示
        bool isVisible = true;

        /// <summary>
        /// Looks up the child widgets by path and wires the action button. modelSpin and
        /// modelContianer are two components on the same child: one rotates the model and the other
        /// becomes its parent.
        /// </summary>
        void Awake()
        {
            lab_active = NGUITools.FindInChild<UILabel>(gameObject, "lab_active");
            lab_title = NGUITools.FindInChild<UILabel>(gameObject, "lab_title");
            lab_EquiptAttr = NGUITools.FindInChild<UILabel>(gameObject, "lab_EquiptAttr");
            lab_activeAttr = NGUITools.FindInChild<UILabel>(gameObject, "lab_activeAttr");
            lab_price = NGUITools.FindInChild<UILabel>(gameObject, "lab_price");
            lab_desc = NGUITools.FindInChild<UILabel>(gameObject, "lab_desc");

            btn_state = NGUITools.FindInChild<Button>(gameObject, "btn_state");
            btn_state.onClick = OnStateBtnClick;

            modelSpin = NGUITools.FindInChild<SpinWithMouse>(gameObject, "modelContianer");
            modelContianer = NGUITools.FindInChild<Button>(gameObject, "modelContianer");
            btn_left = NGUITools.FindInChild<Button>(gameObject, "arrowBtn/left");
            btn_right = NGUITools.FindInChild<Button>(gameObject, "arrowBtn/right");
        }

        /// <summary>
        /// Only Can_Active and Active do anything, since the button is hidden in every other state.
        /// Unlocking shows a confirmation with the price in its text and sends the request only on
        /// OK, while equipping is sent at once. The id is narrowed to a byte for both requests.
        /// </summary>
        void OnStateBtnClick(GameObject go)
        {
            switch (state)
            {
                case GuardState.Can_Active://激活
                    ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("GuardSpriteItem_100") + guardVO.price + LanguageManager.GetWord("GuardSpriteItem_200"), "guardActive", delegate()
                    {
                        GuardSpriteControl.Instance.ReqActiveGuard((byte)guardVO.id);
                    });
                    break;
                case GuardState.Active://装备
                    GuardSpriteControl.Instance.ReqEquiptGuard((byte)guardVO.id);
                    break;
            }
        }

        public void setVo(SysGuardVo vo)
        {
            guardVO = vo;

            lab_title.text = vo.name;
            lab_price.text = vo.price.ToString();

            // equiped_attr holds one attribute as id, flat value and rate in hundredths. A
            // non-zero flat value wins over the rate, so [id, 0, 250] reads as the attribute name
            // followed by +2.5%.
            int[] arr = StringUtils.GetStringToInt(vo.equiped_attr);

            string str = VoUtils.GetRoleAttr(arr[0]) + " +";
            if (arr[1] != 0) str += arr[1];
            else if (arr[2] != 0) str += arr[2] / 100.0f + "%";

            equiptAttrStr = str;

            // Fight points and the model both depend on guardVO, so they are rebuilt for every new
            // vo.
            CountFightPoint();

            LoadModel();
        }

        /// <summary>
        /// Both totals are cached by CountFightPoint, and GetFightPoint combines them according to
        /// the current state.
        /// </summary>
        uint ActiveFightPoint = 0;
        uint EquiptFightPoint = 0;
        /// <summary>
        /// attr is a list of [id, flat, rate] triples, and entries with the same id are summed. A
        /// rate is first turned into a flat amount for the player through ConverAttrByRate, then
        /// CalcFightPoint turns the totals into one score. For example, [[1,100,0],[1,0,500]] gives
        /// key 1 the value 100 plus whatever 500 converts to.
        /// </summary>
        void CountFightPoint()
        {
            ActiveFightPoint = 0;
            EquiptFightPoint = 0;

            Dictionary<PropertyConst, int> p = new Dictionary<PropertyConst, int>();

            int[][] arr = StringUtils.GetArrayStringToInt2(guardVO.attr);

            foreach (int[] tmp in arr)
            {
                PropertyConst key = (PropertyConst)tmp[0];
                if (!p.ContainsKey(key)) p[key] = 0;

                if (tmp[1] != 0) p[key] += tmp[1];
                if (tmp[2] != 0) p[key] += GoodsConst.ConverAttrByRate(MeVo.instance, key, tmp[2]);
            }

            ActiveFightPoint = GoodsConst.CalcFightPoint(p);

            // The same dictionary is reused for the equip bonus, which takes either the flat value
            // or the rate, never both.
            p.Clear();

            //equiptattr
            int[] tmp1 = StringUtils.GetStringToInt(guardVO.equiped_attr);
            PropertyConst key1 = (PropertyConst)tmp1[0];
            if (!p.ContainsKey(key1)) p[key1] = 0;
            if (tmp1[1] != 0) p[key1] += tmp1[1];
            else if (tmp1[2] != 0) p[key1] += GoodsConst.ConverAttrByRate(MeVo.instance, key1, tmp1[2]);

            EquiptFightPoint = GoodsConst.CalcFightPoint(p);
        }

        /// <summary>
        /// Writes one line for each non-zero flat or rate value in attr, with the numbers wrapped
        /// in NGUI colour tags closed by [-]. With gray, the numbers turn grey and the whole text
        /// also starts with the grey tag, so a locked guard reads entirely grey. Rate lines get an
        /// extra leading word and show hundredths as a percent.
        /// </summary>
        void UpdateActiveLab(bool gray = false)
        {
            int[][] arr = StringUtils.GetArrayStringToInt2(guardVO.attr);
            string str = string.Empty;

            string numColor = "[00ff00]";
            if (gray) numColor = "[cccccc]";
            foreach (int[] tmp in arr)
            {
                string s = VoUtils.GetRoleAttr(tmp[0]) + " +";

                if (tmp[1] != 0)
                {
                    if (!string.IsNullOrEmpty(str)) str += "\n";
                    str += s + numColor + tmp[1] + "[-]";
                }

                if (tmp[2] != 0)
                {
                    if (!string.IsNullOrEmpty(str)) str += "\n";
                    string per = tmp[2] / 100.0f + "%[-]";
                    str += LanguageManager.GetWord("GuardSpriteItem_300") + s + numColor + per;
                }
            }
            lab_activeAttr.text = gray ? numColor + str : str;
        }



        /// <summary>
        /// Picks the state in this priority order: equipped, then unlocked, then level reached with
        /// the previous guard unlocked or none required (previous 0), then level reached but
        /// previous still locked, and otherwise level not reached. Does nothing until guard info
        /// has arrived.
        /// </summary>
        public void UpdateState()
        {
            GuardInfoMsg_63_1 dataInfo = GuardSpriteMode.Instance.guardInfo;
            if (dataInfo == null) return;

            if (dataInfo.equippedId == guardVO.id)
            {
                state = GuardState.Equipt;
            }
            else if (dataInfo.activeList.IndexOf((byte)guardVO.id) != -1)
            {
                state = GuardState.Active;
            }
            else if (StateLevelModel.Instance.stateLevelId >= guardVO.lvl)
            {
                if (guardVO.previous == 0 || dataInfo.activeList.IndexOf((byte)guardVO.previous) != -1)
                {
                    state = GuardState.Can_Active;
                }
                else
                {
                    state = GuardState.Prev_No_Active;
                }
            }
            else
            {
                state = GuardState.No_Active;
            }
        }

        GuardState _state;
        /// <summary>
        /// The setter does nothing when the value is unchanged. Otherwise it hides every optional
        /// widget and turns on only those the new state needs, so each case must list everything it
        /// shows.
        /// </summary>
        public GuardState state
        {
            get { return _state; }
            set
            {
                if (_state == value) return;
                _state = value;

                btn_state.SetActive(false);
                lab_active.SetActive(false);
                lab_price.SetActive(false);
                lab_desc.SetActive(false);
                lab_EquiptAttr.SetActive(false);

                switch (_state)
                {
                    case GuardState.No_Active:
                        lab_desc.SetActive(true);
                        // Names the state level needed to unlock this guard, looked up by
                        // guardVO.lvl.
                        SysLevelVo levelVo = BaseDataMgr.instance.GetDataById<SysLevelVo>((uint)guardVO.lvl);
                        lab_desc.text = LanguageManager.GetWord("GuardSpriteItem_400") + levelVo.lvl_name + LanguageManager.GetWord("GuardSpriteItem_500");
                        UpdateActiveLab(true);
                        break;
                    case GuardState.Prev_No_Active:
                        lab_desc.SetActive(true);
                        // Names the guard that has to be unlocked first.
                        SysGuardVo _preVo = BaseDataMgr.instance.GetDataById<SysGuardVo>((uint)guardVO.previous);
                        lab_desc.text = LanguageManager.GetWord("GuardSpriteItem_600") + _preVo.name + LanguageManager.GetWord("GuardSpriteItem_700");
                        UpdateActiveLab(true);
                        break;
                    case GuardState.Can_Active:
                        lab_EquiptAttr.SetActive(true);
                        lab_price.SetActive(true);
                        btn_state.SetActive(true);
                        lab_active.SetActive(true);
                        btn_state.label.text = LanguageManager.GetWord("GuardSpriteItem_800");
                        lab_active.text = LanguageManager.GetWord("GuardSpriteItem_900");

                        lab_EquiptAttr.text = LanguageManager.GetWord("GuardSpriteItem_1000") + equiptAttrStr;
                        UpdateActiveLab(true);
                        break;
                    case GuardState.Active:
                        lab_EquiptAttr.SetActive(true);
                        btn_state.SetActive(true);
                        lab_active.SetActive(true);
                        btn_state.label.text = LanguageManager.GetWord("GuardSpriteItem_1100");
                        lab_active.text = LanguageManager.GetWord("GuardSpriteItem_1200");

                        lab_EquiptAttr.text = LanguageManager.GetWord("GuardSpriteItem_1300") + equiptAttrStr;
                        UpdateActiveLab();
                        break;
                    case GuardState.Equipt:
                        lab_EquiptAttr.SetActive(true);
                        lab_desc.SetActive(true);
                        lab_active.SetActive(true);
                        lab_desc.text = LanguageManager.GetWord("GuardSpriteItem_1400");
                        lab_active.text = LanguageManager.GetWord("GuardSpriteItem_1500");

                        lab_EquiptAttr.text = LanguageManager.GetWord("GuardSpriteItem_1600") + equiptAttrStr;

                        UpdateActiveLab();
                        break;
                }
            }
        }

        /// <summary>
        /// Disposes the previous display before requesting a new one; the model arrives later
        /// through LoadModelComplete.
        /// </summary>
        private void LoadModel()
        {
            if (guardDisplay != null)
            {
                guardDisplay.Dispose();
            }
            GuardVo _guardVo = new GuardVo();
            _guardVo.guardID = guardVO.id;
            _guardVo.ModelLoadCallBack = LoadModelComplete;
            guardDisplay = GuardDisplay.CreateGuardDisplay(_guardVo);
        }

        private void LoadModelComplete(BaseDisplay go)
        {
            // If the item was deactivated while loading, the model is thrown away instead of being
            // attached.
            if (gameObject.activeSelf == false)
            {
                go.Dispose();
                return;
            }

            guardDisplay = (GuardDisplay)go;
            // Spinning turns the first child of the model root, not the root itself.
            modelSpin.target = guardDisplay.GoBase.transform.GetChild(0);
            modelSpin.speed = 3;

            guardDisplay.GoBase.transform.parent = modelContianer.transform;
            guardDisplay.GoBase.transform.localPosition = Vector3.zero;
            // Multiplies the model's own scale by the container's x scale.
            guardDisplay.GoBase.transform.localScale *= modelContianer.transform.localScale.x;

            guardDisplay.effectControler.SetVisible(guardVO.effect == 1);

            NGUITools.SetLayer(guardDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            // Applies any setVisible call made before the load finished.
            guardDisplay.GoBase.SetActive(isVisible);
        }

        /// <summary>
        /// Returns how far the model sits horizontally from the centre of the UI camera's viewport:
        /// 0 at the centre and 0.5 at either edge, so a model at viewport x 0.8 gives 0.3. Returns
        /// 0 when the camera or the model is missing.
        /// </summary>
        public float GetViewPort()
        {
            float x = 0;

            Camera cam = Singleton<MapControl>.Instance.MyCamera.UiCamera;
            if (cam == null) return x;

            if (guardDisplay == null) return x;
            if (guardDisplay.GoBase == null) return x;
            x = Mathf.Abs(cam.WorldToViewportPoint(guardDisplay.GoBase.transform.position).x - 0.5f);

            return x;
        }

        /// <summary>
        /// The flag is stored even when no model exists, so a model that loads later starts with
        /// the right visibility.
        /// </summary>
        public void setVisible(bool val)
        {
            if (isVisible == val) return;
            isVisible = val;

            if (guardDisplay != null && guardDisplay.GoBase != null) guardDisplay.GoBase.SetActive(isVisible);
        }

        /// <summary>
        /// The unlock bonus counts whenever the id is in the active list; the equip bonus is added
        /// on top only in the Equipt state.
        /// </summary>
        public uint GetFightPoint()
        {
            uint point = 0;
            //激活状态前提下
            if (GuardSpriteMode.Instance.guardInfo.activeList.IndexOf((byte)guardVO.id) != -1)
            {
                point += ActiveFightPoint;
            }
            if (state == GuardState.Equipt)
            {
                point += EquiptFightPoint;
            }
            return point;
        }

        /// <summary>
        /// Clearing the reference makes a second call do nothing and lets LoadModel start fresh.
        /// </summary>
        public void Dispose()
        {
            if (guardDisplay != null)
            {
                guardDisplay.Dispose();
                guardDisplay = null;
            }
        }
    }
}
