/*
 * Holds per-hit skill data as public fields only, with no methods or initialisers, so the enemy id
 * list stays null until assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.u3d.bases.display;

namespace com.u3d.bases.controller
{
	public class Damage
	{
		public Transform transform;
		public SysSkillBaseVo skillVo;
		public SysSkillActionVo actionVo;
		public Vector3 ownerPoint;
		public ActionDisplay LockEnemy;
		public float bulletWidth;
		public int checkedTime;
		public List<ulong> enemyList;
	}
}
