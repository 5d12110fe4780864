/*
 * Shows a map point with a floating name label. Once its scripts are attached, it waits one second
 * on the Controller's coroutine. It then looks up the SysTransPosVo record with the vo's Id and,
 * if one exists, hangs a HUD label on a child 1.7 units up.
 */
using UnityEngine;
using System.Collections;
using com.game.manager;
using com.game.module.hud;

namespace com.u3d.bases.display.effect
{
    public class MapPointDisplay : BaseDisplay
    {
        public string mapId;
        public uint jumpMapId = 0;
        public MapPointDisplay()
        {
        }

        protected override void AddScript(GameObject go)
        {
            base.AddScript(go);
            this.Controller.StartCoroutine(showNPCHeadInfo());
        }

        IEnumerator showNPCHeadInfo()
        {
            // The wait runs as a coroutine on Controller, so the label is never added if that
            // component is disabled or destroyed before the second passes.
            yield return new WaitForSeconds(1f);

            com.game.data.SysTransPosVo posVO = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysTransPosVo>((uint)this.GetVo().Id);

            // No record for this Id means no child, no label, and Controller.GoName left as it
            // was.
            if (posVO != null)
            {
                GameObject name = NGUITools.AddChild(Controller.gameObject);
                name.name = "name";
                Transform mTrans = name.transform;
                mTrans.localPosition = new Vector3(0.0f, 1.7f, 0.0f);
                GameObject goName = HudView.Instance.AddItem(posVO.name, mTrans, HudView.Type.MapPoint, 18);
                Controller.GoName = goName;
            }
        }
    }
}
