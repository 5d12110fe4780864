/*
 * Shows a speech bubble above a story character. ParseNode reads the speaker id, the text and the
 * delay, and replaces [playername] with the player's coloured name. Run finds the speaker's
 * "pivot" child and adds a HUD label there; when delay is positive, a timer calls Finish. The
 * action can be interrupted only after finished is set, and AfterPlayed destroys the bubble.
 */
using System;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.consts;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using UnityEngine;
using Com.Game.Module.Story;
using com.u3d.bases.debug;
using com.game.module.hud;

namespace Com.Game.Module.Story
{
	public class TalkHeadAction : BaseAction
	{
		protected string npcId;
		protected string words;

        private GameObject headMsg;
	    protected float delay;

        public TalkHeadAction()
        {

        }

        /// <summary>
        /// Interruption waits for the delay timer or for Clear to set finished.
        /// </summary>
        public override bool CanInterrupt
        {
            get { return finished; }
        }

        public override void ParseNode(XMLNode node)
        {
            npcId = node.GetValue("@id");
            words = node.GetValue("@text");
            // Parsed with the invariant culture, so "1.5" reads the same on every system locale.
            delay = Convert.ToSingle(node.GetValue("@delay"), System.Globalization.CultureInfo.InvariantCulture);

            words = words.Replace("[playername]", "[03cc04]" + MeVo.instance.Name + "[-]");
        }

        public override void Run()
        {
            GameObject go = null;
            // "-1" stands for the player and "-2" for the story pet. Any other id is tried first
            // as a special role, then as a created monster or NPC.
            if ("-1" == npcId)
            {
                go = AppMap.Instance.me.Controller.gameObject.FindChild("pivot");
            }
            else if ("-2" == npcId)
            {
                if (AppMap.Instance.me.StroyPetDisplay == null)
                {
                    return;
                }
                go = AppMap.Instance.me.StroyPetDisplay.Controller.gameObject.FindChild("pivot");
            }
            else
            {
                ulong uId = StoryMode.Instance.GetSpecialRole(npcId);
                if (uId > 0)
                {
                    PlayerDisplay player = AppMap.Instance.GetPlayer(uId.ToString());
                    if (player != null)
                    {
                        go = player.Controller.gameObject.FindChild("pivot");
                    }
                }
                else
                {
                    CreateAction action = StoryMode.Instance.GetCreateAction(npcId);

                    if (action != null)
                    {
                        BaseDisplay display = AppMap.Instance.GetMonster(action.MonsterId);
                        // A non-monster entry falls back to an NPC lookup, with its id parsed as a
                        // uint.
                        if (!action.IsMonster && display == null)
                        {
                            display = AppMap.Instance.GetNpcDisplay(uint.Parse(action.MonsterId));
                        }
                        if (display != null)
                        {
                            go = display.Controller.gameObject.FindChild("pivot");
                        }
                    }
                }
            }

            // With no speaker found, no bubble and no timer are created, so finished stays false
            // until Clear runs.
            if (go == null)
                return;

            headMsg = HudView.Instance.AddItem("msg", go.transform, com.game.module.hud.HudView.Type.Monster, 18);
			
			UILabel uiLabel = headMsg.FindInChild<UILabel>("msg");
			if( uiLabel != null )
			{
				headMsg.SetActive(true);
				uiLabel.text = words;
			}

			// With a delay of 0 or less, Finish is never scheduled and the action ends only
			// through Clear.
			if( delay > 0 )
			{
				vp_Timer.In (delay,Finish, 1, 0f);
			}
        }
        
        /// <summary>
        /// Marks the action finished, so an action without a timer can still be interrupted.
        /// </summary>
        public override void Clear()
        {
            Finish();
        }

        public override void AfterPlayed()
        {
            if (headMsg != null)
            {
                GameObject.Destroy(headMsg);
            }
        }
	}
}
