/*
 * A player's model shown in a view: CreateRole builds it from job and equipment, the Change*
 * methods swap its fashion, weapon, wing or mount; each part is loaded under GoCloth (the mount
 * under GoBase). The callback gets GoBase once the body is in.
 */
using com.game.manager;
using com.game.vo;
using com.u3d.bases.display;
using UnityEngine;

namespace Com.Game.Module.Role
{
    public class RoleDisplay : BaseDisplay
    {
        /// <summary>
        /// The part fields each point to the empty holder that LoadPart creates, not to the loaded
        /// model inside it.
        /// </summary>
        public GameObject GoWing;
        private GameObject GoWeapon;
        private GameObject GoMount;
        public WeaponParentPos weaponParentPos = WeaponParentPos.AutoJudgeByMap;

        /// <summary>
        /// Null when Vo is not a PlayerVo, so the Change* methods need CreateRole to have run
        /// first.
        /// </summary>
        private PlayerVo RoleVo
        {
            get { return Vo as PlayerVo; }
        }

        public void CreateRole(byte job, uint weaponId, byte weaponStar, uint fashionId, byte fashionStar, uint wingId, byte wingStar, ModelControl callback)
        {
            PlayerVo vo = new PlayerVo();
            vo.job = job;
            // Model id and body URL come from the job's config row before the part ids are set. If
            // the job has no row, both stay unset.
            SetRoleModel(vo);
            vo.WeaponId = weaponId;
            vo.WeaponStar = weaponStar;
            vo.fashionId = fashionId;
            vo.FashionStar = fashionStar;
            vo.WingId = wingId;
            vo.WingStar = wingStar;
            ShowVo(vo, callback);
        }

        private static void SetRoleModel(PlayerVo vo)
        {
            com.game.data.SysRoleBaseInfoVo info = BaseDataMgr.instance.GetDataListByType<com.game.data.SysRoleBaseInfoVo>().Find(v => v.JobId == vo.job);
            if (info == null)
                return;
            vo.ModelID = info.Model;
            vo.ClothUrl = "Model/Role/" + info.Model + "/Model/BIP.assetbundle";
        }

        public void ChangeFashion(uint fashionId, byte star, ModelControl callback)
        {
            PlayerVo vo = RoleVo;
            // Changing fashion goes back through ShowVo and SetVo, so the weapon and wing are
            // attached again once the new body loads.
            vo.fashionId = fashionId;
            vo.FashionStar = star;
            ShowVo(vo, callback);
        }

        private void ShowVo(PlayerVo vo, ModelControl callback)
        {
            // The weapon and wing are attached in the load callback because their parent, GoCloth,
            // only exists once the body is loaded. The caller's callback runs last and receives
            // GoBase.
            vo.ModelLoadCallBack = delegate(BaseDisplay display)
            {
                LoadPart(ref GoWeapon, vo.weaponUrl, null, GoCloth);
                LoadPart(ref GoWing, vo.wingModelUrl, vo.wingMapping, GoCloth);
                if (callback != null)
                    callback(GoBase);
            };
            SetVo(vo);
        }

        public void ChangeWeapon(uint weaponId, byte star)
        {
            // Weapon, wing and mount changes swap only that one part, without reloading the body.
            RoleVo.WeaponId = weaponId;
            RoleVo.WeaponStar = star;
            LoadPart(ref GoWeapon, RoleVo.weaponUrl, null, GoCloth);
        }

        public void ChangeWing(uint wingId, byte star)
        {
            RoleVo.WingId = wingId;
            RoleVo.WingStar = star;
            LoadPart(ref GoWing, RoleVo.wingModelUrl, RoleVo.wingMapping, GoCloth);
        }

        public void ChangeMount(uint mountId, byte grade)
        {
            RoleVo.MountGrade = grade;
            RoleVo.MountId = mountId;
            LoadPart(ref GoMount, RoleVo.mountUrl, RoleVo.mountMapping, GoBase);
        }

        /// <summary>
        /// Replaces a part's model by the one at url (none for a null url) under parent.
        /// </summary>
        private void LoadPart(ref GameObject part, string url, string mapping, GameObject parent)
        {
            // The old holder is destroyed first, so a null url simply removes the part.
            if (part != null)
                Object.Destroy(part);
            part = null;
            if (url == null || parent == null)
                return;
            // The holder exists immediately, so part is set before the asynchronous load finishes
            // and a later call can still destroy it.
            GameObject holder = new GameObject(url);
            holder.transform.parent = parent.transform;
            holder.transform.localPosition = Vector3.zero;
            part = holder;
            BatchLoader.LoadUnit(url, mapping, delegate(GameObject model)
            {
                if (model == null)
                    return;
                // If the holder was destroyed during loading because the part was replaced or
                // removed, Unity's null check is true and the late model is destroyed instead of
                // attached.
                if (holder == null)
                {
                    Object.Destroy(model);
                    return;
                }
                model.transform.parent = holder.transform;
                model.transform.localPosition = Vector3.zero;
            });
        }
    }
}
