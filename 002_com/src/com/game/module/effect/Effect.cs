/*
 * What EffectMgr.CreateSkillEffect needs to show a skill effect: the bundle url, where (under
 * Target, or at BasePosition) with Offset, EulerAngles and Zoom, after DelayTime, and what to call
 * once the copy exists. A chain effect (LinkSkill) also reads its own id, its skill and its reach.
 */
using com.game.manager;
using com.u3d.bases.controller;
using UnityEngine;

namespace com.game.module.effect
{
    public class Effect
    {
        public delegate void EffectCallback();

        public uint Id;
        public string URL;
        public GameObject Target;
        public Vector3 BasePosition;
        public Vector3 Offset;
        public Vector3 EulerAngles;
        public float Zoom = 1f;
        public float DelayTime;
        public float MaxTravelDistance;
        public bool NeedCache;
        public bool AutoDestroy;
        public bool IsBullet;
        public bool NeedRotationForMain;
        public SkillController SkillController;
        public LoadAssetFinish<GameObject> CreatedCallback;
        public EffectCallback PlayedCallback;
    }
}
