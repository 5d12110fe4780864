/*
 * Shows three preview slots for one mount, one slot per grade, each with a player model riding
 * that grade, a speed bonus and a ride button. OpenView stores the mount, its unlocked grade and
 * its server grade, and the base OpenView then triggers Init. Init fills the slots and calls
 * loadRoleModel, which builds any missing models. Their load callbacks attach each model to its
 * slot. When MountMode raises code 1 with a list that still contains this mount and either grade
 * value has changed, Init runs again to refresh the slots.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

public class MountPreviewView : BaseView<MountPreviewView>
{
    /// <summary>
    /// Set by OpenView before Init reads them: grade is the count of unlocked grades, and onGrade
    /// is the grade value from the server record.
    /// </summary>
    SysMount mount;
    byte grade;
    byte onGrade;
    public override string url
    {
        get { return "UI/Mount/MountPreviewView.assetbundle"; }
    }
    public override ViewLayer layerType
    {
        get { return ViewLayer.TopLayer; }
    }
    public override bool isDestroy
    {
        get { return true; }
    }
    protected override void Init()
    {
        FindInChild<Button>("btn_close").onClick = delegate(GameObject obj) { CloseView(); };

        // Slot i stands for grade i+1 and is enabled only while grade > i. For example, grade 2
        // enables slots 0 and 1, and slot 2 shows its star description instead of the active
        // label.
        for (int i = 0; i < 3; i++)
        {
            var GoEffect = FindChild("guard" + i);
            modelPoints[i] = GoEffect.FindChild("model");
            var btnEv = NGUITools.FindInChild<Button>(GoEffect, "btn_on");
            btnEv.isEnabled = grade > i;
            var gr = (byte) (i + 1);
            var on = onGrade == gr;
            btnEv.label.text = on ? LanguageManager.GetWord("MountPreviewView_100") : LanguageManager.GetWord("MountPreviewView_200");
            // gr and on are declared inside the loop body, so each button captures its own slot's
            // values. The slot matching onGrade sends 0, and every other slot sends its own grade.
            btnEv.onClick = delegate(GameObject o) { Singleton<MountControl>.Instance.MountRide(mount.id, on ? (byte) 0 : gr); };
            NGUITools.FindChild(GoEffect, "lab_active").SetActive(grade > i);
            NGUITools.FindChild(GoEffect, "lab_starDesc").SetActive(grade <= i);
            // speed[i] is divided by 100 and formatted with an explicit sign. For example, 1500
            // shows as "+15%", a negative value gets "-", and zero shows as "0%".
            NGUITools.FindInChild<UILabel>(GoEffect, "lab_speed").text = string.Format("{0}%", (mount.speed[i]/100).ToString("+#;-#;0"));
        }
        // Model points were just filled in the loop above, so models must be created after it.
        loadRoleModel();
    }

    public override void Clear()
    {
        // Disposes each slot's model and nulls the entry, so the next loadRoleModel call rebuilds
        // all three.
        for (int i = 0; i < RoleModels.Length; i++)
        {
            if (RoleModels[i] != null)
            {
                RoleModels[i].Dispose();
                RoleModels[i] = null;
            }
        }
    }

    /// <summary>
    /// One model anchor and one display per grade slot, matched by index to the three "guard"
    /// children.
    /// </summary>
    GameObject[] modelPoints = new GameObject[3];
    RoleDisplay[] RoleModels = new RoleDisplay[3];

    private void loadRoleModel()
    {
        for (int i = 0; i < RoleModels.Length; i++)
        {
            // Builds a model only when none exists or its root object is gone, so a re-run of Init
            // after a data update keeps models that are already loaded.
            if (RoleModels[i] == null || RoleModels[i].GoBase == null)
            {
                RoleDisplay rd = RoleModels[i] = new RoleDisplay();
                var go = modelPoints[i];
                rd.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, delegate (GameObject goCb)
                {
                    // A model that finishes loading after the view has closed is destroyed instead
                    // of attached; a null object is passed on, and the callback ignores it because
                    // GoBase is checked there.
                    if (IsOpened || goCb == null)
                    {
                        LoadRoleCallBack(rd, go);
                    }
                    else
                    {
                        UnityEngine.Object.Destroy(goCb);
                    }
                });
                // Each slot's model rides the same mount at its own grade, i+1.
                rd.ChangeMount(mount.id,(byte) ( i + 1));
            }
        }
    }

    public void LoadRoleCallBack(RoleDisplay RoleModel, GameObject modelPoint)
    {
        if (RoleModel != null && RoleModel.GoBase != null)
        {
            RoleModel.GoBase.transform.parent = modelPoint.transform;
            NGUITools.SetActive(RoleModel.GoBase, true);
            NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("TopUI"));
            RoleModel.GoBase.transform.localPosition = Vector3.zero;
            // Moves the model onto the TopUI layer so it renders with this top-layer view, then
            // places it at the anchor origin, turned 225 degrees about the vertical axis.
            RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(225, Vector3.up);
            RoleModel.GoBase.transform.localScale = Vector3.one;
            // Turns off the cloth collider and hides every child of the cloth object, so only the
            // base model and mount remain visible in the preview.
            RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
            {
                RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }


    public void OpenView(SysMount mount,byte grade,byte onGrade)
    {
        // Must be stored before OpenView, because Init reads mount, grade and onGrade as soon as
        // the view opens.
        this.mount = mount;
        this.grade = grade;
        this.onGrade = onGrade;
        OpenView();
    }

    #region 数据监听
    public override void RegisterUpdateHandler()
    {
        Singleton<MountMode>.Instance.dataUpdatedWithParam += UpdatedDataWithParam;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<MountMode>.Instance.dataUpdatedWithParam -= UpdatedDataWithParam;
    }

    private void UpdatedDataWithParam(object sender, int code, object param)
    {
        // Code 1 carries the full PMount list; the view only looks for this mount in it and
        // ignores every other code.
        if (code == 1)
        {
            var tm = param as List<PMount>;
            var m = tm.Find(tmd => tmd.mountId == mount.id);
            if (m != null)
            {
                var og = onGrade;
                var og2 = grade;
                onGrade = m.grade;
                grade = MountMode.GetGradeFromStar(m.mountId, m.star);
                // Init is re-run only on a real change, which rebinds the buttons and labels
                // without rebuilding models that are already loaded.
                if (og != onGrade || og2 != grade)
                {
                    Init();
                }
            }
        }
    }
    #endregion
}
