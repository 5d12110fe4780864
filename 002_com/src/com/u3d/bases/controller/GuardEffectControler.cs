/*
 * Records each child particle system's base size and speed once. It rescales them by the object's
 * world x-scale whenever that scale changes, and shows or hides them all together.
 */
using System.Collections.Generic;

using UnityEngine;


namespace com.u3d.bases.controller
{
	/// <summary>
	/// 守护精灵特效控制器
	/// </summary>
	public class GuardEffectControler:MonoBehaviour
	{
		public Dictionary<ParticleSystem, float[]> Particles;

		private float scale;
		
		void Awake()
		{
			if(Particles == null)
			{
				Particles = new Dictionary<ParticleSystem, float[]>();

				ParticleSystem[] ParticleArr = GetComponentsInChildren<ParticleSystem>(true);
				foreach (ParticleSystem pars in ParticleArr)
				{
					pars.Stop();
					// Base values are kept so rescaling always starts from the originals. For
					// example, size 0.5 at scale 2 becomes 1.0 and never compounds.
					Particles.Add(pars, new float[] { pars.startSize, pars.startSpeed });
					// visible is true unless SetVisible was called before Awake.
					pars.gameObject.SetActive(visible);
				}
			}
		}

		void Update ()
		{
			// scale starts at 0, so the first Update always rescales and starts every system.
			// Particles must therefore be set up by then.
			if(scale != transform.lossyScale.x)
			{
				scale = transform.lossyScale.x;
				
				foreach(ParticleSystem key in Particles.Keys)
				{
					// Clearing and stopping first keeps particles emitted at the old size from
					// staying on screen.
					key.Clear(true);
					key.Stop();

					key.startSize = Particles[key][0] * scale;
					key.startSpeed = Particles[key][1] * scale;
					key.Play();
				}
			}
		}
		
		private bool visible = true;
		
		/// <summary>
		/// Before Awake the value is only stored, and Awake applies it when it builds the
		/// dictionary.
		/// </summary>
		public void SetVisible(bool val)
		{
			visible = val;
			if(Particles != null)
			{
				foreach (ParticleSystem effect in Particles.Keys)
				{
					effect.gameObject.SetActive(visible);
				}
			}
		}
			
	}
	
}
