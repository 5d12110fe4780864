/*
 * A player that follows another for a while (a follower of the map, PlayerVo.followMasterId); it
 * fights with FollowAIController and takes no buffs.
 */
using com.u3d.bases.controller;
using com.u3d.bases.display.controler;
using UnityEngine;

namespace com.u3d.bases.display.character
{
    public class FollowDisplay : PlayerDisplay
    {
        protected override void AddScript(GameObject go)
        {
            if (go.GetComponent<PlayerControler>() != null)
                return;
            base.AddScript(go);
            Destroy(Controller.AiController);
            FollowAIController ai = go.AddComponent<FollowAIController>();
            ai.MeController = Controller as ActionControler;
            Controller.AiController = ai;
        }

        private static void Destroy(Object obj)
        {
            Object.Destroy(obj);
        }
    }
}
