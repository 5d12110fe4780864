/*
 * Spawns traps while a map runs, through the shared instance. start parses the current map's memo
 * into a per-tick count, an interval and id/weight pairs, and caches the x/z positions of the
 * background elements. execute, called repeatedly, places weighted random traps on unoccupied
 * positions until the map holds MAX_TRAP_NUM. _spwanStates marks occupied positions, and
 * ClearState must be called with a trap's coordinates to free its slot again.
 */
using com.game.vo;
using Assets.Scripts.com.game.utils.Tile;
using System;
using System.Collections.Generic;
using com.game;
using com.game.utils;
using UnityEngine;

namespace Com.Game.Module.Copy
{
	public class TrapSpawnMgr
	{
		/// <summary>
		/// Cap on AppMap.Instance.trapList.Count; once it is reached, execute places nothing.
		/// </summary>
		public const int MAX_TRAP_NUM = 15;

		public static TrapSpawnMgr instance = new TrapSpawnMgr();

		private bool _isRuning;

		private float _beginTime;

		private float _nextSpawnTime;

		private int _randomMaxNum;

		private float _spawnInternal;

		private int[] _TrapIds;

		private int[] _TrapWeights;

		private float[] _trapPosX;

		private float[] _trapPosY;

		/// <summary>
		/// Keys are "x_y" strings built from float positions, so ClearState must build the same
		/// text to remove an entry.
		/// </summary>
		private Dictionary<string, bool> _spwanStates = new Dictionary<string, bool>();
		public void stop()
		{
			this._isRuning = false;
		}

		public void start()
		{
			var mapVo = AppMap.Instance.mapParser.MapVo;
			var ints = StringUtils.GetArrayStringToInt(mapVo.memo);

			// The memo needs at least the count, the interval and one id/weight pair, and a
			// repeated start is ignored until stop is called.
			if (this._isRuning || ints.Length < 4)
			{
				return;
			}

			this._isRuning = true;
			this._beginTime = Time.time;
			this._randomMaxNum = ints[0];
			// The interval is given in milliseconds, so 2500 becomes 2.5 seconds.
			this._spawnInternal = ints[1] / 1000f;

			// Pairs come after the first two ints, and an odd trailing int is dropped: 7 ints give
			// 2 pairs.
			var size = (ints.Length - 2) / 2;
			this._TrapIds = new int[size];
			this._TrapWeights = new int[size];

			for (var i = 0; i < size; i++)
			{
				this._TrapIds[i] = ints[i * 2 + 2];
				this._TrapWeights[i] = ints[i * 2 + 3];
			}

			var vos = AppMap.Instance.mapParser.mapDataVo.getMapBackGroundVos();

			if (vos != null)
			{
				this._trapPosX = new float[vos.Count];
				this._trapPosY = new float[vos.Count];
				for (var j = 0; j < vos.Count; j++)
				{
					var mapElementVo = vos[j];
					this._trapPosX[j] = mapElementVo.x;
					this._trapPosY[j] = mapElementVo.z;
				}
			}
			// Clears occupancy so that positions used in a previous run are free again.
			this._spwanStates.Clear();
		}

		public void execute()
		{
			// Between ticks the call returns until the interval since the last spawn has passed.
			if (!this._isRuning || Time.time < this._nextSpawnTime)
			{
				return;
			}

			var map = AppMap.Instance.mapParser;
			if (map.IsLuanDou || map.IsKingWarFinals)
			{
				return;
			}

			var nums = AppMap.Instance.trapList.Count;
			if (nums >= MAX_TRAP_NUM)
			{
				return;
			}
			var d = this._randomMaxNum;
			for (var i = 1; i <= d; i++)
			{
				// Stops at the cap: with 13 traps and _randomMaxNum 5, only i=1 and i=2 spawn.
				if (nums + i > MAX_TRAP_NUM)
				{
					break;
				}
				var index = MathUtils.RandomByWeights(this._TrapWeights);
				var posIndex = GetRandomPos();
				if (posIndex < 0)
				{
					break;
				}

				// Each trap in a tick is delayed 0.1 s more than the previous one, so the third
				// gets 0.2 s.
				var trapVo = new TrapVo
				{
					Id = (uint)this._TrapIds[index],
					X = this._trapPosX[posIndex],
					Y = this._trapPosY[posIndex],
					TrapId = (uint)this._TrapIds[index],
					delay = 0.1f * (i - 1),
				};

				AppMap.Instance.CreateTrap(trapVo);

				//  当前位置以生成陷阱
				this._spwanStates.Add(this._trapPosX[posIndex] + "_" + this._trapPosY[posIndex], true);
			}

			// Set after every tick that passes the checks, so the interval counts from this
			// moment.
			this._nextSpawnTime = Time.time + this._spawnInternal;
		}

		private int GetRandomPos()
		{
			// Returns -1 when every position is marked occupied.
			var hasFree = false;
			for (var j = 0; j < this._trapPosX.Length; j++)
			{
				var freeKey = this._trapPosX[j] + "_" + this._trapPosY[j];
				if (!this._spwanStates.ContainsKey(freeKey) || !this._spwanStates[freeKey])
				{
					hasFree = true;
					break;
				}
			}
			if (!hasFree)
			{
				return -1;
			}

			// Redraws until it finds a position whose x_y key is not marked occupied.
			var index = MathUtils.Random(0, this._trapPosX.Length);
			var key = this._trapPosX[index] + "_" + this._trapPosY[index];
			while (this._spwanStates.ContainsKey(key) && this._spwanStates[key])
			{
				index = MathUtils.Random(0,this._trapPosX.Length);
				key = this._trapPosX[index] + "_" + this._trapPosY[index];
			}

			return index;
		}

		public void ClearState(float x, float y)
		{
			// Frees a position for GetRandomPos; a key that is not present is ignored.
			this._spwanStates.Remove(x + "_" + y);
		}

	}
}
