/*
 * Shows the effects by their id: UI effects over the views, main effects in the scene (at a place
 * or following an object) and skill effects described by an Effect. Each loads its bundle, puts a
 * copy in place, hands it to the created callback, and after its play time calls the played
 * callback and, when autoDestroy is set, removes the copy.
 */
using System.Collections;
using System.Collections.Generic;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.module.fight.vo;
using com.u3d.bases.controller;
using UnityEngine;

namespace com.game.module.effect
{
    /// <summary>
    /// Tracks every effect in progress in one list. An entry is added before its asset loads, so
    /// IsStoryMovieEffectStopped, RemoveAllUIEffect and Clear(owner) already see an effect that is
    /// still loading, and the load callback then drops it.
    /// </summary>
    public class EffectMgr : Singleton<EffectMgr>
    {
        /// <summary>
        /// Seconds an effect plays when no positive play time is given; UI, follow and skill
        /// effects always pass 0 and so get this.
        /// </summary>
        private const float PLAY_TIME = 2f;

        /// <summary>
        /// go stays null until the prefab is instantiated. id is the key the effect was created
        /// under, which is the effect id as text for skill effects. owner is the skill controller
        /// that Clear removes by.
        /// </summary>
        private class Playing
        {
            public string id;
            public GameObject go;
            public bool isUI;
            public SkillController owner;
        }

        private readonly List<Playing> playing = new List<Playing>();

        /// <summary>
        /// The UI effect is parented under the view tree, laid on the TopUI or Viewport layer, and
        /// plays for PLAY_TIME.
        /// </summary>
        public void CreateUIEffect(string id, Vector3 position, Effect.EffectCallback playedCallback = null, bool autoDestroy = true, LoadAssetFinish<GameObject> createdCallback = null, bool needCache = false, bool isTopUI = false)
        {
            Effect effect = new Effect();
            effect.URL = UrlUtils.GetUIEffectUrl(id);
            effect.BasePosition = position;
            effect.AutoDestroy = autoDestroy;
            effect.NeedCache = needCache;
            effect.CreatedCallback = createdCallback;
            effect.PlayedCallback = playedCallback;
            Create(id, effect, 0f, null, isTopUI ? "TopUI" : "Viewport");
        }

        /// <summary>
        /// A playTime of 0 or less falls back to PLAY_TIME. A positive delayTime keeps the copy
        /// hidden until Play has waited it out.
        /// </summary>
        public void CreateMainEffect(string id, Vector3 position, bool autoDestroy = true, Effect.EffectCallback playedCallback = null, bool needCache = true, float playTime = 0f, float delayTime = 0f, LoadAssetFinish<GameObject> createdCallback = null, bool follow = false)
        {
            Effect effect = new Effect();
            effect.URL = UrlUtils.GetMainEffectUrl(id);
            effect.BasePosition = position;
            effect.AutoDestroy = autoDestroy;
            effect.NeedCache = needCache;
            effect.DelayTime = delayTime;
            effect.CreatedCallback = createdCallback;
            effect.PlayedCallback = playedCallback;
            Create(id, effect, playTime, null, null);
        }

        /// <summary>
        /// Parented to target at the local offset, so the copy moves with the target.
        /// </summary>
        public void CreateMainFollowEffect(string id, GameObject target, Vector3 offset, bool autoDestroy, Effect.EffectCallback playedCallback = null, LoadAssetFinish<GameObject> createdCallback = null, bool needCache = true, bool isBullet = false, bool keepScale = false)
        {
            Effect effect = new Effect();
            effect.URL = UrlUtils.GetMainEffectUrl(id);
            effect.Target = target;
            effect.Offset = offset;
            effect.AutoDestroy = autoDestroy;
            effect.NeedCache = needCache;
            effect.IsBullet = isBullet;
            effect.CreatedCallback = createdCallback;
            effect.PlayedCallback = playedCallback;
            Create(id, effect, 0f, null, null);
        }

        /// <summary>
        /// When needSkillOwner is false the owner stays null, so Clear of that skill controller
        /// will not remove the effect.
        /// </summary>
        public void CreateSkillEffect(Effect effect, bool needSkillOwner = true)
        {
            Create(effect.Id.ToString(), effect, 0f, needSkillOwner ? effect.SkillController : null, null);
        }

        public void CreateStoryMovieEffect(string key, Vector3 cameraPosition, LoadAssetFinish<GameObject> createdCallback)
        {
            // Not cached, and removed after PLAY_TIME, so IsStoryMovieEffectStopped turns true
            // about two seconds after creation, or at once if the load fails.
            CreateMainEffect(key, cameraPosition, true, null, false, 0f, 0f, createdCallback);
        }

        /// <summary>True once the movie effect of key has played out, or never started.</summary>
        public bool IsStoryMovieEffectStopped(string key)
        {
            // Matches by id only, so any other effect created under the same key also keeps this
            // false.
            return playing.Find(p => p.id == key) == null;
        }

        /// <summary>The blood of a hit at the body's position, lifted by height.</summary>
        public void ShowBeAttackedEffect(ActionVo actionVo, Vector3 position, Quaternion rotation, float height, Effect.EffectCallback playedCallback)
        {
            // Loaded at once from Resources rather than through AssetManager; a missing prefab
            // still calls playedCallback so the caller can go on.
            GameObject prefab = Resources.Load(UrlConst.EFFECT_HIT) as GameObject;
            if (prefab == null)
            {
                if (playedCallback != null)
                {
                    playedCallback();
                }
                return;
            }
            GameObject go = Object.Instantiate(prefab, position + Vector3.up * height, rotation) as GameObject;
            Effect effect = new Effect();
            effect.AutoDestroy = true;
            effect.PlayedCallback = playedCallback;
            // Tracked like a loaded effect so that Remove applies to it. Its Effect has no delay,
            // so Play waits PLAY_TIME, calls playedCallback and destroys the copy.
            Playing item = new Playing { id = UrlConst.EFFECT_HIT, go = go };
            playing.Add(item);
            CoroutineManager.StartCoroutine(Play(item, effect, PLAY_TIME), true);
        }

        /// <summary>The index-th copy of a main effect that is showing, or null.</summary>
        public GameObject GetMainEffectGameObject(string id, int index)
        {
            // Counts non-UI entries with this id in the order they were added; an entry still
            // loading counts but yields null. With two copies, index 1 gives the second and index
            // 2 gives null.
            List<Playing> found = playing.FindAll(p => p.id == id && !p.isUI);
            return index < found.Count ? found[index].go : null;
        }

        public void RemoveEffect(string name, bool destroy)
        {
            // Matches the GameObject's name, not the id, so entries still loading are skipped.
            // FindAll returns a new list, so removing from playing inside the loop is allowed.
            foreach (Playing item in playing.FindAll(p => p.go != null && p.go.name == name))
            {
                Remove(item, destroy);
            }
        }

        public void RemoveAllUIEffect()
        {
            foreach (Playing item in playing.FindAll(p => p.isUI))
            {
                Remove(item, true);
            }
        }

        /// <summary>Removes the effects of one skill controller.</summary>
        public void Clear(SkillController owner)
        {
            // A null owner matches every entry created without an owner.
            foreach (Playing item in playing.FindAll(p => p.owner == owner))
            {
                Remove(item, true);
            }
        }

        private void Create(string id, Effect effect, float playTime, SkillController owner, string uiLayer)
        {
            Playing item = new Playing { id = id, isUI = uiLayer != null, owner = owner };
            // Added before loading, so a removal during the load is caught by the Contains check
            // in the callback.
            playing.Add(item);
            AssetManager.Instance.LoadAsset<GameObject>(effect.URL, delegate(GameObject prefab)
            {
                // A failed load, or an entry removed while loading, reports null to the created
                // callback and never starts Play, so no played callback follows.
                if (prefab == null || !playing.Contains(item))
                {
                    playing.Remove(item);
                    if (effect.CreatedCallback != null)
                    {
                        effect.CreatedCallback(null);
                    }
                    return;
                }
                GameObject go = Object.Instantiate(prefab) as GameObject;
                item.go = go;
                Transform trans = go.transform;
                if (uiLayer != null)
                {
                    // The UI copy is placed at BasePosition in world space under the view tree,
                    // and NGUITools.SetLayer puts it and its children on the named layer.
                    trans.parent = ViewTree.go.transform;
                    trans.position = effect.BasePosition;
                    NGUITools.SetLayer(go, LayerMask.NameToLayer(uiLayer));
                }
                else if (effect.Target != null)
                {
                    trans.parent = effect.Target.transform;
                    trans.localPosition = effect.Offset;
                }
                else
                {
                    // With neither a UI layer nor a target, the world position is BasePosition
                    // plus Offset.
                    trans.position = effect.BasePosition + effect.Offset;
                }
                trans.localEulerAngles = effect.EulerAngles;
                // Multiplies the prefab's own scale instead of replacing it.
                trans.localScale *= effect.Zoom;
                // Hidden while a delay is pending; Play shows it once the delay has passed.
                go.SetActive(effect.DelayTime <= 0f);
                if (effect.CreatedCallback != null)
                {
                    effect.CreatedCallback(go);
                }
                // For example, with playTime 3 and DelayTime 1, the copy shows at 1 s and the
                // played callback runs at 4 s.
                CoroutineManager.StartCoroutine(Play(item, effect, playTime > 0f ? playTime : PLAY_TIME), true);
            }, null, effect.NeedCache);
        }

        private IEnumerator Play(Playing item, Effect effect, float playTime)
        {
            if (effect.DelayTime > 0f)
            {
                yield return new WaitForSeconds(effect.DelayTime);
                // The copy may have been destroyed while the delay ran.
                if (item.go != null)
                {
                    item.go.SetActive(true);
                }
            }
            yield return new WaitForSeconds(playTime);
            // An effect removed during the wait ends here without its played callback.
            if (!playing.Contains(item))
            {
                yield break;
            }
            if (effect.PlayedCallback != null)
            {
                effect.PlayedCallback();
            }
            // A looping effect (a trap's) stays until its owner clears it.
            EffectControler controler = item.go != null ? item.go.GetComponent<EffectControler>() : null;
            // A copy whose EffectControler loops stays listed and shown even with AutoDestroy,
            // until a removal call takes it out.
            if (effect.AutoDestroy && (controler == null || !controler.Loop))
            {
                Remove(item, true);
            }
        }

        private void Remove(Playing item, bool destroy)
        {
            // Once this runs the effect is no longer tracked; destroy false only hides the copy.
            playing.Remove(item);
            if (item.go != null)
            {
                if (destroy)
                {
                    Object.Destroy(item.go);
                }
                else
                {
                    item.go.SetActive(false);
                }
            }
        }
    }
}
