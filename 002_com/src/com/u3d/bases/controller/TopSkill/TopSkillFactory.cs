/*
 * Lazily built singleton that maps numeric skill type ids to action classes and creates a fresh
 * action per request through reflection.
 */
using System;
using System.Collections.Generic;

namespace com.u3d.bases.controller.TopSkill
{
	public class TopSkillFactory
	{
		private static TopSkillFactory _instance;

		private Dictionary<int,Type> skillDic = new Dictionary<int, Type>();

		public static TopSkillFactory instance 
		{
			get 
			{
				if(_instance==null)
				{
					_instance = new TopSkillFactory();
					// The table is filled once, on first access of instance.
					_instance.init();
				}
				return _instance;
			}
		}
		
		private void init()
		{
			skillDic[35] = typeof(TopSkillHpUpAction);
			// Ids 36, 40 and 41 use the plain base class; ids 40 and 41 are read by id in the
			// controller for dodge and debuff resistance.
			skillDic[36] = typeof(TopSkillBaseAction);
			skillDic[37] = typeof(TopSkillSuckHpAction);
			skillDic[38] = typeof(TopSkillReduceMPAction);
			skillDic[39] = typeof(TopSkillHurtRateAction);
			skillDic[40] = typeof(TopSkillBaseAction);
			skillDic[41] = typeof(TopSkillBaseAction);
			skillDic[42] = typeof(TopSkillAddBuffAction);
		}

		public TopSkillBaseAction GetSkill(int type)
		{
			if(skillDic.ContainsKey(type))
			{
				Type t = skillDic[type];
				// Calls the public parameterless constructor, so each call returns a new object
				// with its own cooldown state.
				TopSkillBaseAction action = t.InvokeMember(null,System.Reflection.BindingFlags.CreateInstance,null,null,new object[0]) as TopSkillBaseAction;
				return action;
			}
			// Unknown type ids give null.
			return null;
		}
	}
}
