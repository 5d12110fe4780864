/*
 * One thing shown on the map or in a view. GoBase exists from construction; SetVo names it by the
 * vo's Key, places it at X, 0, Y in its parent and loads the model and its material with
 * BatchLoader. The model becomes GoCloth under GoBase (a blank object with a BoxCollider, an
 * Animation and an ActionMgr stands in for a missing one), AddScript puts the controllers on
 * GoBase and the vo's ModelLoadCallBack runs. SetVo again swaps the model.
 */
using com.game.manager;
using com.u3d.bases.display.controler;
using com.u3d.bases.display.vo;
using UnityEngine;

namespace com.u3d.bases.display
{
    public class BaseDisplay
    {
        public BaseControler Controller;
        public GameObject GoBase;
        public GameObject GoCloth;
        public bool NoBeFind;
        public bool IsShowWingEffect = true;
        public bool cannotPick;
        public bool ChangedBody;
        protected DisplayVo Vo;
        private bool _shadowVisible = true;
        private bool _fashionEffectVisible = true;
        private float _beAttackedEffectTime;

        public BaseDisplay()
        {
            GoBase = new GameObject();
        }

        protected virtual string SortingLayer
        {
            get { return "Default"; }
        }

        public int Type
        {
            get { return Vo.Type; }
        }

        public string Key
        {
            get { return Vo.Key; }
        }

        public DisplayVo GetVo()
        {
            return Vo;
        }

        public T GetMeVoByType<T>() where T : DisplayVo
        {
            return Vo as T;
        }

        public virtual void SetVo(DisplayVo vo)
        {
            Vo = vo;
            GoBase.name = vo.Key;
            GoBase.transform.localPosition = new Vector3(vo.X, 0, vo.Y);
            string clothUrl = vo.ClothUrl;
            if (clothUrl == null)
            {
                ModelLoaded(null);
                return;
            }
            BatchLoader.LoadUnit(clothUrl, vo.Mapping, delegate(GameObject model)
            {
                if (GoBase == null || Vo != vo || vo.ClothUrl != clothUrl)
                {
                    if (model != null) Object.Destroy(model);
                    return;
                }
                ModelLoaded(model);
            });
        }

        private void ModelLoaded(GameObject model)
        {
            if (model == null)
            {
                model = new GameObject();
                model.AddComponent<BoxCollider>();
                model.AddComponent<Animation>();
                model.AddComponent<ActionMgr>();
            }
            if (GoCloth != null)
            {
                Object.Destroy(GoCloth);
            }
            GoCloth = model;
            GoCloth.name = Vo.Key;
            GoCloth.transform.parent = GoBase.transform;
            SetStandClothGoPosition();
            ActionMgr mgr = GoCloth.GetComponent<ActionMgr>();
            if (mgr != null && Vo.ModelID != null)
            {
                mgr.InitAnimation(Vo.ModelID);
            }
            AddScript(GoBase);
            if (Controller != null && mgr != null)
            {
                Controller.ACTControler = mgr;
            }
            ShowFootShadow(_shadowVisible);
            CheckHide();
            if (Vo.ModelLoadCallBack != null)
            {
                Vo.ModelLoadCallBack(this);
            }
        }

        protected virtual void AddScript(GameObject go)
        {
            if (go.GetComponent<BaseControler>() != null)
                return;
            Controller = go.AddComponent<BaseControler>();
            Controller.Me = this;
        }

        public void SetStandClothGoPosition()
        {
            if (GoCloth != null)
            {
                GoCloth.transform.localPosition = Vector3.zero;
                GoCloth.transform.localRotation = Quaternion.identity;
            }
        }

        public void Pos(float x, float z)
        {
            Pos(x, GoBase != null ? GoBase.transform.position.y : 0, z);
        }

        public void Pos(float x, float y, float z)
        {
            Vo.X = x;
            Vo.Y = z;
            if (GoBase != null)
                GoBase.transform.position = new Vector3(x, y, z);
        }

        public void ChangeAngle(float angle)
        {
            if (GoBase != null)
                GoBase.transform.rotation = Quaternion.AngleAxis(angle, Vector3.up);
        }

        public void ChangeDire(int dire)
        {
            ChangeAngle(dire * 45f);
        }

        /// <summary>
        /// Hides the model while NoBeFind is set or the role carries the hide state.
        /// </summary>
        public void CheckHide()
        {
            com.game.vo.BaseRoleVo vo = Vo as com.game.vo.BaseRoleVo;
            bool hide = NoBeFind || (vo != null && vo.isHide());
            if (GoCloth != null)
                GoCloth.SetActive(!hide);
        }

        public void setVisible(bool value, bool withBase = false)
        {
            if (GoCloth != null)
                GoCloth.SetActive(value);
            if (withBase && GoBase != null)
                GoBase.SetActive(value);
        }

        public void ShowFootShadow(bool value)
        {
            _shadowVisible = value;
        }

        public void SetFashionEffectVisible(bool value)
        {
            _fashionEffectVisible = value;
        }

        /// <summary>
        /// Marks the model as hit; the flash lasts 0.2 s.
        /// </summary>
        public void StartShowModelBeAttackedEffect()
        {
            _beAttackedEffectTime = Time.time + 0.2f;
        }

        public virtual void Dispose()
        {
            if (Controller != null)
            {
                Controller.Dispose();
                Controller = null;
            }
            if (GoBase != null)
            {
                // Destroy waits for the frame's end: inactive, its scripts (a pet's AI) no longer run on a disposed display.
                GoBase.SetActive(false);
                Object.Destroy(GoBase);
                GoBase = null;
            }
            GoCloth = null;
        }
    }
}
