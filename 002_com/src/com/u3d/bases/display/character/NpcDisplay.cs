/*
 * An NPC of the map: its model, a controller and its name above it.
 */
using com.game.module.hud;
using UnityEngine;

namespace com.u3d.bases.display.character
{
    /// <summary>
    /// Gives an NPC an ActionControler once its model is in and, when the vo has a name, an
    /// NPC-type HUD label on a child placed 2 units above GoBase. The label is kept in GoName, so
    /// the controller's Dispose destroys it.
    /// </summary>
    public class NpcDisplay : BaseDisplay
    {
        protected override string SortingLayer
        {
            get { return "Npc"; }
        }

        protected override void AddScript(GameObject go)
        {
            if (go.GetComponent<com.u3d.bases.display.controler.BaseControler>() != null)
                return;
            Controller = go.AddComponent<com.u3d.bases.display.controler.ActionControler>();
            Controller.Me = this;
            if (string.IsNullOrEmpty(Vo.Name))
                return;
            GameObject name = NGUITools.AddChild(go);
            name.transform.localPosition = new Vector3(0, 2f, 0);
            Controller.GoName = HudView.Instance.AddItem(Vo.Name, name.transform, HudView.Type.Npc, 18);
        }
    }
}
