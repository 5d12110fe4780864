/*
 * Keeps a registry of traps keyed by id and decides when each one appears on the map. AddTrap
 * shows a trap at once after start() has run; before that it holds the trap in a wait list, and
 * start() later shows them all together. stop() removes every registered trap's display and
 * empties both collections. PlayEffect is separate: it reads a trap's config and plays its effect
 * and sound on the player's character.
 */
using System.Collections.Generic;
using System.Globalization;
using com.game.manager;
using com.game.module.effect;
using com.game.vo;
using com.game.data;
using LitJson;
using com.game.utils;
using com.game.sound;
using com.u3d.bases.display.controler;
using com.game.module.test;

namespace com.game.module.map
{
	/// <summary>
	/// 场景机关管理器
	/// </summary>
	public class MapElemsMgr : BaseMode<MapElemsMgr>
	{
		private bool IsStart = false;
		/// <summary>
		/// Holds every added trap, whether it is already shown or still waiting.
		/// </summary>
		private Dictionary<ulong, TrapVo> _trapList = new Dictionary<ulong, TrapVo>();
		/// <summary>
		/// Holds only traps added while IsStart was false.
		/// </summary>
		private List<TrapVo> waitList = new List<TrapVo>();
		public MapElemsMgr() {}

		public void AddTrap(TrapVo vo)
		{
			// A repeated id is ignored, so a trap is never shown or queued twice.
			if(_trapList.ContainsKey(vo.Id)) return;
			_trapList[vo.Id] = vo;
			if (IsStart)
			{
				AppMap.Instance.CreateTrap(vo);
			} else {
				waitList.Add(vo);
			}
		}

		public void RemoveTrap(ulong id)
		{
			if (_trapList.ContainsKey(id))
			{
				AppMap.Instance.remove(AppMap.Instance.GetTrapDisplay(id));
				_trapList.Remove(id);
			}
			// At most one match can exist, because AddTrap rejects duplicate ids.
			for (int i = 0; i < waitList.Count; i++)
			{
				if (waitList[i].Id == id)
				{
					waitList.RemoveAt(i);
					break;
				}
			}
		}

		public TrapVo GetTrapVO(ulong id)
		{
			if (_trapList.ContainsKey(id))
			{
				return _trapList[id];
			}
			return null;
		}

		/// <summary>
		/// 播放主角的场景特效
		/// </summary>
		public void PlayEffect(uint id)
		{
			ActionControler meController = AppMap.Instance.me.Controller as ActionControler;
			SysTrapVo vo = BaseDataMgr.instance.GetDataById<SysTrapVo>(id);
			string data = vo.data;
			JsonData json = JsonMapper.ToObject(data);
			
			// The config data is a JSON array: index 1 is the effect id and index 2 is the sound
			// name.
			string effectID = json[1].ToString();
			string sound = json[2].ToString();
			
			Effect effect = new Effect
			{
				URL = UrlUtils.GetSkillEffectUrl(effectID),
				BasePosition = meController.Me.GoBase.transform.position,
				EulerAngles = UnityEngine.Vector3.zero,
				Offset = UnityEngine.Vector3.zero,
				SkillController = meController.SkillController,
				NeedCache = true,
				CreatedCallback = (UnityEngine.GameObject gameObject) =>
                {
					if (meController == null || gameObject == null) return;
					gameObject.transform.localScale = meController.Me.GoBase.transform.localScale;

					// 特效数值匹配人物大小
					UnityEngine.ParticleSystem[] particles = gameObject.GetComponentsInChildren<UnityEngine.ParticleSystem>(true);
                    EffectControler effectControler = gameObject.GetComponent<EffectControler>();
                    foreach (UnityEngine.ParticleSystem particle in particles)
                    {
                        if (effectControler.Particles.ContainsKey(particle))
                        {
                            // An entry such as "0.5_2" at scale 2 gives startSize 1 and startSpeed
                            // 4.
                            string[] tmps = effectControler.Particles[particle].Split('_');
                            particle.startSize = float.Parse(tmps[0], CultureInfo.InvariantCulture) * gameObject.transform.localScale.x;
                            particle.startSpeed = float.Parse(tmps[1], CultureInfo.InvariantCulture) * gameObject.transform.localScale.x;
                        }
                    }					
				}
			};
			effect.Target = meController.Me.GoCloth;
			effect.NeedRotationForMain = true;
			EffectMgr.Instance.CreateSkillEffect(effect, false);
			SoundMgr.Instance.PlaySkillAudio(sound);
		}

		public void start()
		{
			IsStart = true;
			foreach (TrapVo vo in this.waitList)
			{
				AppMap.Instance.CreateTrap(vo);
			}
			// Emptying the list stops a later start() call from creating these traps again.
			this.waitList.Clear();
		}

		public void stop()
		{
			IsStart = false;
			foreach (TrapVo vo in _trapList.Values)
			{
				AppMap.Instance.remove(AppMap.Instance.GetTrapDisplay(vo.Id));
			}
			_trapList.Clear();
			this.waitList.Clear();
		}
	}
}
