/*
 * Field bag for one effect: ids, url, wait time, placement, direction, rotation and offset
 * defaulting to zero, speed and target.
 */
using UnityEngine;

namespace com.game.vo
{
	public class EffectVo
	{
		public string id;

		public string name;

		public string url;

		public float waitTime;

		public bool isChangeDir;

		public Vector3 position;

		public int direction;

		public Vector3 eulerAngles = Vector3.zero;

		public Vector3 posOffset = Vector3.zero;

		public float speed;

		public GameObject target;
	}
}
