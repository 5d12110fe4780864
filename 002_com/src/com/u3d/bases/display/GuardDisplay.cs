/*
 * A guard spirit: its model from the SysGuardVo row. On a map it circles its master
 * (GuardBaseController); its particle effect can be shown or hidden through effectControler.
 */
using com.game.vo;
using com.u3d.bases.controller;
using UnityEngine;

namespace com.u3d.bases.display
{
    /// <summary>
    /// Builds a guard spirit's display from its GuardVo: CreateGuardDisplay derives the model id
    /// and both asset paths from the SysGuardVo row, then SetVo starts the load. Once the model is
    /// in, AddScript puts a BaseControler on GoBase and a GuardEffectControler on the model. It
    /// adds a GuardBaseController, tied to that controller and the vo, only when the vo names a
    /// master display, so a guard without a master gets no controller that follows one.
    /// </summary>
    public class GuardDisplay : ActionDisplay
    {
        public GuardEffectControler effectControler;

        protected override string SortingLayer
        {
            get { return "Player"; }
        }

        public static GuardDisplay CreateGuardDisplay(GuardVo vo)
        {
            GuardDisplay display = new GuardDisplay();
            // For model 1001 and print 2, the paths become
            // Model/Monster/1001/Model/BIP.assetbundle and
            // Model/Monster/1001/FBX/Materials/2.assetbundle.
            string model = vo.SysGuardVo.model.ToString();
            vo.ModelID = model;
            vo.ClothUrl = "Model/Monster/" + model + "/Model/BIP.assetbundle";
            vo.Mapping = "Model/Monster/" + model + "/FBX/Materials/" + vo.SysGuardVo.print + ".assetbundle";
            display.SetVo(vo);
            return display;
        }

        protected override void AddScript(GameObject go)
        {
            if (go.GetComponent<com.u3d.bases.display.controler.BaseControler>() != null)
                return;
            Controller = go.AddComponent<com.u3d.bases.display.controler.BaseControler>();
            Controller.Me = this;
            effectControler = GoCloth.GetComponent<GuardEffectControler>() ?? GoCloth.AddComponent<GuardEffectControler>();
            GuardVo vo = Vo as GuardVo;
            if (vo.MasterDisplay != null)
            {
                GuardBaseController guard = go.AddComponent<GuardBaseController>();
                guard.guardVo = vo;
                guard.baseControler = Controller;
            }
        }
    }
}
