/*
 * Runs scripted story-scene steps that are read from XML. ParseNode fills each step's fields and
 * Run carries it out. Steps that take time report when they are done through CanInterrupt, and the
 * turning steps also advance their rotation on every read of it. The id "-1" stands for the
 * player, "-2" for the story pet, and any other id is looked up as a CreateAction whose MonsterId
 * finds the spawned monster. Run must set up the transform and start angle before CanInterrupt is
 * first read.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using com.game;
using com.game.utils;
using com.game.module.test;
using com.game.Public.Message;
using com.game.manager;
using Com.Game.Module.Copy;
using com.game.consts;
using com.game.module.map;

namespace Com.Game.Module.Story
{
	/// <summary>
	/// Shows or hides the player, the story pet or a spawned monster by switching its GameObject's
	/// active state.
	/// </summary>
	public class VisibleAction:BaseAction
	{
		private string createId;
		private bool visible;
		
		public VisibleAction()
		{
		}
		
		public override void ParseNode(XMLNode node)
		{
			createId = node.GetValue("@id");
			// Convert.ToBoolean accepts "true" or "false" in any letter case, returns false for
			// null and throws FormatException for any other text.
			visible = Convert.ToBoolean(node.GetValue("@visible"));
		}
		
		private void ShowMe(bool visible)
		{
			AppMap.Instance.me.Controller.gameObject.SetActive(visible);
		
			// The name plate and title follow the player's visibility only while RoleGoActive is
			// set; otherwise they keep their current state.
			if (StoryMode.Instance.RoleGoActive)
			{
				if(null!=AppMap.Instance.me.Controller.GoName)
				{
					AppMap.Instance.me.Controller.SetGoNameVisible(visible);
				}
				if (null != AppMap.Instance.me.GoTitle)
				{
					com.game.vo.MeVo.instance.SetTitleActive(visible);
				}
			}
			
			// The main effect looked up with "20006" is switched off whether the player is being
			// shown or hidden.
			GameObject buff = com.game.module.effect.EffectMgr.Instance.GetMainEffectGameObject("20006", 0);
			if (null != buff)
			{
				buff.SetActive(false);
			}
		}
		
		private void ShowMePet(bool visible)
		{
			// With no story pet the step does nothing.
			if(AppMap.Instance.me.StroyPetDisplay==null)
				return;
			AppMap.Instance.me.StroyPetDisplay.Controller.gameObject.SetActive(visible);
            if (StoryMode.Instance.PetGoActive)
			{
				if(null!=AppMap.Instance.me.StroyPetDisplay.Controller.GoName)
				{
					AppMap.Instance.me.StroyPetDisplay.Controller.SetGoNameVisible(visible);
				}
			}
		}
		
		public override void Run()
		{
			// C# string == compares by value, so ids parsed from XML match these literals.
			if ("-1" == createId)
			{
				ShowMe(visible);
			}
			else if("-2" == createId)
			{
				ShowMePet(visible);
			}
			else
			{
				CreateAction createAction = StoryMode.Instance.GetCreateAction(createId);
				AppMap.Instance.GetMonster(createAction.MonsterId).Controller.gameObject.SetActive(visible);
			}
		}
	}
	
	/// <summary>
	/// Removes a spawned unit through the CreateAction registered under its id; an unknown id is
	/// ignored.
	/// </summary>
	public class RemoveAction:BaseAction
	{
		private string createId;
		
		public RemoveAction()
		{
		}
		
		public override void ParseNode(XMLNode node)
		{
			createId = node.GetValue("@id");
		}
		
		public override void Run()
		{
			CreateAction createAction = StoryMode.Instance.GetCreateAction(createId);
			if (null != createAction)
			{
				createAction.Remove();
			}
		}
	}
	
	public class LookAtAction:BaseAction
	{
		private string createId;
		private string target;
		private Vector3 eulerAngles;
		private Vector3 curEulerAngles;
		private Transform tf;
		
		public LookAtAction()
		{
		}
		
		/// <summary>
		/// Reading this property moves the unit by up to 15 degrees toward the goal and writes the
		/// angle to tf. It returns true once the yaw is within 0.1 of the goal. Turning from 0 to
		/// 90 reaches 15, 30, 45, 60, 75 and then 90 on the sixth read.
		/// </summary>
		public override bool CanInterrupt
		{
			get
			{
				if (null == tf)
				{
					return true;
				}
				curEulerAngles = Vector3.MoveTowards(curEulerAngles, eulerAngles, 15f);
				tf.eulerAngles = curEulerAngles;
        
		        float deltaY = curEulerAngles.y - eulerAngles.y;
		        if (deltaY >= -0.1 && deltaY <= 0.1)
		        {
		            return true;
		        }
		
		        return false;
			}
		}
		
		public override void ParseNode(XMLNode node)
		{
			createId = node.GetValue("@id");
			target = node.GetValue("@target");
		}
		
		public override void Run()
		{
			// The transform is resolved only on the first Run, so later calls leave the turn in
			// progress unchanged.
			if (null == tf)
			{
				if ("-1" == createId)
				{
					tf = AppMap.Instance.me.Controller.transform;
					curEulerAngles = tf.eulerAngles;
					
					Transform target_tf;
					if ("-2" == target)
					{
						if(AppMap.Instance.me.StroyPetDisplay==null)
						{
							tf = null;
							return;
						}
						target_tf = AppMap.Instance.me.StroyPetDisplay.Controller.transform;
					}
					else
					{
						CreateAction targetCreateAction = StoryMode.Instance.GetCreateAction(target);
				    	target_tf = AppMap.Instance.GetMonster(targetCreateAction.MonsterId).Controller.transform;	
					}
					// LookAt only computes the goal angles. The old rotation is restored right
					// after, so the visible turn happens step by step in CanInterrupt.
					tf.LookAt(target_tf);
					
					eulerAngles = tf.eulerAngles;
					
					tf.eulerAngles = curEulerAngles;
					
				}
				else if("-2" == createId)
				{
					if(AppMap.Instance.me.StroyPetDisplay==null)
					{
						return;
					}
					tf = AppMap.Instance.me.StroyPetDisplay.Controller.transform;
					curEulerAngles = tf.eulerAngles;
					Transform target_tf;
					if ("-1" == target)
					{
						target_tf = AppMap.Instance.me.Controller.transform;
					}
					else
					{
						CreateAction targetCreateAction = StoryMode.Instance.GetCreateAction(target);
				    	target_tf = AppMap.Instance.GetMonster(targetCreateAction.MonsterId).Controller.transform;	
					}
					tf.LookAt(target_tf);
					
					eulerAngles = tf.eulerAngles;
					
					tf.eulerAngles = curEulerAngles;
				}
				else
				{
					CreateAction createAction = StoryMode.Instance.GetCreateAction(createId);
					tf = AppMap.Instance.GetMonster(createAction.MonsterId).Controller.transform;
				    curEulerAngles = tf.eulerAngles;
					
					Transform target_tf;
					if ("-1" == target)
					{
						target_tf = AppMap.Instance.me.Controller.transform;
					}
					else if ("-2" == target)
					{
						if(AppMap.Instance.me.StroyPetDisplay==null)
						{
							tf = null;
							return;
						}
						target_tf = AppMap.Instance.me.StroyPetDisplay.Controller.transform;
					}
					else
					{
						CreateAction targetCreateAction = StoryMode.Instance.GetCreateAction(target);
				    	target_tf = AppMap.Instance.GetMonster(targetCreateAction.MonsterId).Controller.transform;
					}
					tf.LookAt(target_tf);
					
					eulerAngles = tf.eulerAngles;
					
					tf.eulerAngles = curEulerAngles;
				}
				
				// Unwraps the start yaw so the turn takes the short way round. For 350 to 10 the
				// gap of 340 is over 180, so the start becomes -10 and the unit turns 20 degrees
				// instead of 340.
				if (Math.Abs(curEulerAngles.y - eulerAngles.y) > 180)
				{
					if (curEulerAngles.y > eulerAngles.y)
				    {
				        curEulerAngles.y = curEulerAngles.y - 360;
				    }
				    else
				    {
				        curEulerAngles.y = curEulerAngles.y + 360;
				    }					
				}
			}			
		}
	}
	
	/// <summary>
	/// Turns a unit step by step to a fixed facing given in the XML.
	/// </summary>
	public class DirectionAction:BaseAction
	{
		private string createId;
		private int dir;
		private Vector3 eulerAngles;
		private Vector3 curEulerAngles;
		private Transform tf;
		
		public DirectionAction()
		{
		}
		
		public override bool CanInterrupt
		{
			get
			{
				if (null == tf)
				{
					return true;
				}
				curEulerAngles = Vector3.MoveTowards(curEulerAngles, eulerAngles, 15f);
				tf.eulerAngles = curEulerAngles;
        
		        float deltaY = curEulerAngles.y - eulerAngles.y;
		        if (deltaY >= -0.1 && deltaY <= 0.1)
		        {
		            return true;
		        }
		
		        return false;
			}
		}
		
		public override void ParseNode(XMLNode node)
		{
			createId = node.GetValue("@id");
			// The XML direction is shifted by -45 and raised into the non-negative range. A dir of
			// 30 becomes -15 and then 345.
			dir = Convert.ToInt32(node.GetValue("@dir")) - 45;
			while (dir < 0)
			{
				dir = dir + 360;
			}
			
			eulerAngles = new Vector3(0, dir, 0);
		}
		
		public override void Run()
		{
			if (null == tf)
			{
				if ("-1" == createId)
				{
					tf = AppMap.Instance.me.Controller.transform;
				}
				else if ("-2" == createId)
				{
					if(AppMap.Instance.me.StroyPetDisplay==null)
					{
						return;
					}
					tf = AppMap.Instance.me.StroyPetDisplay.Controller.transform;
				}
				else
				{
					// A nonzero special-role id takes priority over a created monster. The player
					// is found by that id as a string, and the step stops without a transform if
					// no such player exists.
					ulong roleCreateId = StoryMode.Instance.GetSpecialRole(createId);
					if (roleCreateId > 0)
					{
                        com.u3d.bases.display.character.PlayerDisplay player = AppMap.Instance.GetPlayer(roleCreateId.ToString());
                        if (null == player)
                        {
                            return;
                        }
                        tf = player.Controller.transform;
					}
					else
					{
						CreateAction createAction = StoryMode.Instance.GetCreateAction(createId);
						tf = AppMap.Instance.GetMonster(createAction.MonsterId).Controller.transform;	
					}
				}
				
				// The same short-way unwrapping as in LookAtAction is applied against the fixed
				// goal yaw.
				curEulerAngles = tf.eulerAngles;
				
				if (Math.Abs(curEulerAngles.y - eulerAngles.y) > 180)
				{
					if (curEulerAngles.y > eulerAngles.y)
				    {
				        curEulerAngles.y = curEulerAngles.y - 360;
				    }
				    else
				    {
				        curEulerAngles.y = curEulerAngles.y + 360;
				    }
				}
			}			
		}
	}
	
	/// <summary>
	/// Reuses SpellAction's fields. The pose number is stored as the skill, it is played once and
	/// it starts after the given delay.
	/// </summary>
	public class PoseAction:SpellAction
	{
		public PoseAction()
		{
		}
		
		public override void ParseNode(XMLNode node)
		{
			createId = node.GetValue("@id");
			skill = Convert.ToInt32(node.GetValue("@pose"));
			repeat = false;
			delay = Convert.ToSingle(node.GetValue("@delay"), System.Globalization.CultureInfo.InvariantCulture);
		}
	}
	
	/// <summary>
	/// Waits a given number of seconds.
	/// </summary>
	public class DelayAction:BaseAction
	{
		private float value;
		private float createTime;
		
		public DelayAction()
		{
		}
		
		public override void ParseNode(XMLNode node)
		{
			value = Convert.ToSingle(node.GetValue("@value"), System.Globalization.CultureInfo.InvariantCulture);
		}
		
		public override bool CanInterrupt
		{
			// If value is 1.5 and Run ran at 10.0, this returns true from 11.5 onward.
			get { return Time.time - createTime >= value; }
		}
		
		public override void Run()
		{
			// The timer starts when the step runs, not when it is parsed.
			createTime = Time.time;
		}
	}

	public class MapChangeAction:BaseAction
	{
		private uint mapId;
		
		public MapChangeAction()
		{
		}
		/// <summary>
		/// Always true, so the story does not wait on this step after Run.
		/// </summary>
		public override bool CanInterrupt
		{
			get{ return true;}
		}
		
		public override void ParseNode(XMLNode node)
		{
			mapId = Convert.ToUInt32(node.GetValue("@target_id"));
		}
		
		public override void Run()
		{
			// The loading view opens and the story is force-stopped before the scene change
			// starts.
			Singleton<com.game.module.loading.StartLoadingView>.Instance.OpenView();
			StoryMode.Instance.DataUpdate(StoryMode.Instance.FORCE_STOP_STORY);
			MapMode.Instance.changeScene(mapId, false, 0f, 0f);
		}
	}
	
	/// <summary>
	/// Leaves the current dungeon. It takes no XML attributes.
	/// </summary>
	public class LeaveDungeonAction : BaseAction
	{
		public LeaveDungeonAction()
		{
		}
		public override bool CanInterrupt
		{
			get{ return true;}
		}
		public override void ParseNode (XMLNode node)
		{
			
		}
		public override void Run ()
		{
			Singleton<com.game.module.loading.StartLoadingView>.Instance.OpenView();	
			StoryMode.Instance.DataUpdate(StoryMode.Instance.FORCE_STOP_STORY);
		    // Asks CopyMode to quit the dungeon after the loading view is open and the story has
		    // stopped.
		    Singleton<Com.Game.Module.Copy.CopyMode>.Instance.ApplyQuitCopy();
		}
	}
}
