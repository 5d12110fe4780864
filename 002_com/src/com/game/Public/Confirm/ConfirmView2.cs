/*
 * Shows a confirmation dialog with a checkbox: if the box is ticked when OK is pressed, the
 * dialog's cmd is remembered for the rest of the session. Later openings for that cmd skip the
 * dialog and call the OK callback straight away. The prefab is loaded once through AssetManager
 * and kept in a static field, so LoadView either waits for LoadViewCallBack or builds the view at
 * once. CreateView then runs Init, UpdateInfo and AdjustButtons in that order, and CloseView
 * resets the checkbox default to ticked.
 */
using com.game.Public.Confirm;
using com.game.module;
using com.game.manager;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace com.game.Public.Confirm
{
    public class ConfirmView2 : ConfirmView
    {
        /// <summary>
        /// Commands the player chose to mute; being static, it outlives each dialog instance and
        /// nothing here ever clears it.
        /// </summary>
        private static List<string> NotTipsList = new List<string>();
        /// <summary>
        /// Starting state of the checkbox; CloseView sets it back to true, so a caller wanting
        /// another default must set it before every opening.
        /// </summary>
        public static bool defultCkbValue = true;

        protected static string url2
        {
            get
            {
                return "UI/Confirm/ConfirmView2.assetbundle";
            }
        }

        /// <summary>
        /// Shared by all instances, so the asset bundle is requested only while this is still null.
        /// </summary>
        protected static GameObject viewPrefab2;
        UIToggle checkBox;
        UILabel notTips;

        protected override void Init()
        {
            // Both paths are relative to the instantiated prefab root, so the prefab's node names
            // must match them.
            checkBox = NGUITools.FindInChild<UIToggle>(gameObject, "tanchuang1/notTips/ckb_danxuan_gou");
            notTips = NGUITools.FindInChild<UILabel>(gameObject, "tanchuang1/notTips/label");
            base.Init();
        }

        protected override void UpdateInfo()
        {
            base.UpdateInfo();
            notTips.text = LanguageManager.GetWord("ConfirmView2_100");
            // The checkbox is reset to the static default on every refresh, not kept from the last
            // dialog.
            checkBox.value = defultCkbValue;
            base.UpdateInfo();
        }

        protected override void OkOnClick(GameObject go)
        {
            // Only a ticked OK mutes cmd; the base click handling runs afterwards in either case.
            if (checkBox.value)
            {
                NotTipsList.Add(cmd);
            }
            base.OkOnClick(go);
        }

        protected override void OpenView()
        {
            // For a muted cmd no view is built and the OK callback fires as if the player had
            // confirmed; with no callback set, nothing happens.
            if (NotTipsList.IndexOf(cmd) != -1)
            {
                if (okClickedCallback != null)
                {
                  okClickedCallback();
                }
            }
            else
            {
                base.OpenView();
            }
        }


        protected override void LoadViewCallBack(GameObject prefab)
        {
            // The view is built here only when the prefab arrives for the first time; later
            // openings build it in LoadView instead.
            if (null == viewPrefab2)
            {
                viewPrefab2 = prefab;
                CreateView();
            }
            // A pending guide delegate puts the dialog on the viewport layer and is cleared after
            // its single call; otherwise the dialog goes to the top UI layer.
            if (ConfirmView.AfterOpenViewGuideDelegate != null)
            {
                SetToLayerViewport();
                ConfirmView.AfterOpenViewGuideDelegate();
                ConfirmView.AfterOpenViewGuideDelegate = null;
            }
            else
                SetToLayerTopUI();
        }


        protected override void CreateView()
        {
            gameObject = NGUITools.AddChild(ViewTree.go, viewPrefab2);
            gameObject.SetActive(true);
            Init();
            UpdateInfo();
            AdjustButtons();
        }

        protected override void LoadView()
        {
            if (null == viewPrefab2)
            {
                AssetManager.Instance.LoadAsset<GameObject>(url2, LoadViewCallBack);
            }
            else
            {
                CreateView();
            }
        }

        public override void CloseView()
        {
            base.CloseView();
            defultCkbValue = true;
            checkBox = null;
            notTips = null;
            GameObject.Destroy(gameObject);
        }
    }
}
