/*
 * Keeps a character's appearance as plain fields plus derived resource paths. Setting an id, grade
 * or star property looks the item up right away in the configuration tables through BaseDataMgr,
 * or through GameMap, and rewrites the dependent paths. Because the setters read other fields,
 * assignment order matters: job and ModelID must come before WeaponId and fashionId, and the ids
 * must come before their star values. MountId and MountGrade each re-run the mount lookup, so
 * these two end up consistent in either order.
 */
using System;
using com.u3d.bases.map;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.game.vo;

namespace com.u3d.bases.display.vo {
    /// <summary>
    /// 显示数据 外观
    /// </summary>
    public class DisplayVo {
        public ulong Id;
        public string Name;
        public string ClothUrl;
        public string ModelID;
        public string Mapping;

		public byte job;
        public int Type;

        private byte _mountGrade;
        private uint _mountRatio;

        private uint _mountId;

        public string weaponUrl {
            get;
            private set;
        }

        /// <summary>
        /// 特效
        /// </summary>
        public string weaponEffectUrl {
            get;
            private set;
        }
        public string wingModelUrl {
            get;
            private set;
        }
        public string wingMapping {
            get;
            private set;
        }

        public string mountUrl {
            get;
            private set;
        }
        public string mountMapping {
            get;
            private set;
        }

        // 坐标系点
        public string mountBonePath {
            get;
            private set;
        }
        public float MountSpeed {
            get;
            private set;
        }
        public byte mountType {
            get;
            private set;
        }
        public uint mountEffect {
            get;
            private set;
        }
        /// <summary>
        /// Joins Type and Id, so Type 2 with Id 15 gives "2_15", and the same Id under different
        /// types stays distinct.
        /// </summary>
        public virtual string Key {
            get {
                return Type + "_" + Id;
            }
        }
        public float X { get; set; }
        public float Y { get; set; }

        public uint MountId
        {
            get {
                return _mountId;
            }
            set {
                _mountId = value;
                // _mountId is unsigned, so this branch is taken only for 0, which clears the
                // mount's speed, paths and effect.
                if (_mountId <= 0){
                    MountSpeed = 0;
                    mountUrl = null;
                    mountMapping = null;
                    mountEffect = 0;
                }else {
                    var mountInfo = BaseDataMgr.instance.GetDataById<SysMount>(_mountId);
             
                    mountType = mountInfo.type;
                    mountUrl = "Model/Monster/" + mountInfo.model + "/Model/BIP.assetbundle";
                    mountBonePath = mountInfo.bone_path;
                    // 灵兽或者灵宠没有品阶
                    if (_mountGrade > 0) {
                        // 配置表从0开始
                        int grade = _mountGrade - 1;
                        // 读取的数据缩小了10000倍
                        MountSpeed = mountInfo.speed[grade] / 10000f;
                        // Speed, material, ratio and effect are all read at the same index, grade
                        // minus one. For example, grade 3 reads element 2 of each array, and a
                        // speed entry of 15000 becomes 1.5.
                        mountMapping = "Model/Monster/" + mountInfo.model + "/FBX/Materials/" + mountInfo.mount_res[grade] + ".assetbundle";
                        _mountRatio = (uint)mountInfo.model_ratio[grade];

                        // An empty effect array means no effect at any grade; otherwise the array
                        // is indexed like the others.
                        if (mountInfo.effect.Length > 0) {
                            mountEffect = mountInfo.effect[grade];
                        } else {
                            mountEffect = 0;
                        }
                    }
                    else
                    {
                        // Without a grade, the mount keeps its model and bone path but gets no
                        // speed, material or effect, and its ratio is 1.
                        mountEffect = 0;
                        MountSpeed = 0;
                        mountMapping = null;
                        _mountRatio = 1;
                    }
                }
            }
        }

        public byte MountGrade
        {
            get{ return _mountGrade; }
            set{
                _mountGrade = value;
                if (_mountId <= 0) {
                    mountUrl = null;
                    mountMapping = null;
                }else {
                    // Reassigning MountId re-runs its setter, so every grade-indexed value is
                    // recomputed for the new grade.
                    MountId = _mountId;
                }
            }
        }

        /// <summary>
        /// Stays 0 until a mount is set with a grade, and becomes 1 for a mount without a grade.
        /// </summary>
        public uint MountRatio {
            get {
                return _mountRatio;
            }
        }

        public int WeaponSpcID { get; private set; }
        public int[] WeaponSpcArg { get; private set; }

        private uint _weaponId;
        public uint WeaponId
        {
            get{
                return _weaponId;
            }
            set{
                // These are cleared first, so the early returns below never leave the previous
                // weapon's special values behind.
                WeaponSpcID = 0;
                WeaponSpcArg = null;

                _weaponId = value;
                // Players and Types 100, 101 and 405 resolve paths through GameMap, using job. Any
                // other type gets a path built from the id, for example 3001 gives
                // "Model/Weapon/3001.assetbundle", and weaponEffectUrl is not touched.
                if (this is PlayerVo || Type == 100 || Type == 101 || Type == 405) {
                    weaponUrl = GameMap.getWeaponUrl(_weaponId, job);
                    weaponEffectUrl = GameMap.getWeaponEffectUrl(_weaponId);
                } else {
                    weaponUrl = "Model/Weapon/" + _weaponId + ".assetbundle";
                }
                SysClosetVo clothVo = BaseDataMgr.instance.GetDataById<SysClosetVo>(_weaponId);
                // A skill string shorter than 3 characters counts as no skill; otherwise the first
                // integer parsed from it selects the skill row.
                if (clothVo == null || clothVo.skill.Length < 3) return;
                SysSkillBaseVo spcData = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)StringUtils.GetStringToInt(clothVo.skill)[0]);
                if (spcData == null) return;
                WeaponSpcID = spcData.spcID;
                WeaponSpcArg = spcData.spcArg;
            }
        }

        private uint _fashionId;    // 时装id
		public uint fashionId {
			get {
				return _fashionId;
			}
			set {
				_fashionId = value;
				// Mapping is left unchanged while ModelID is empty, so ModelID must be set first.
				if (!string.IsNullOrEmpty(ModelID)) {
                    if (_fashionId > 0) {
                        SysEquipVo equipInfo = BaseDataMgr.instance.getEquipVo(_fashionId);
                        Mapping = "Model/Role/" + ModelID + "/FBX/Materials/" + equipInfo.print + ".assetbundle";
                    } else {
                        // With no fashion, the default material is ModelID followed by "01", for
                        // example "101" gives ".../Materials/10101.assetbundle".
                        Mapping = "Model/Role/" + ModelID + "/FBX/Materials/" + ModelID + "01.assetbundle";
                    }
				}
			}
		}
        public string FashionStrenEffectId { get; private set; }   // 时装强化特效
        public string WeaponStrenEffectId { get; private set; }   // 武器强化特效

        private byte _fashionStar;
        public byte FashionStar {
            get {
                return _fashionStar;
            }
            set {
                _fashionStar = value;
                if (this is PlayerVo || Type == 100 || Type == 101 || Type == 405) {
                    // Uses the current fashionId, so the star has to be set after the fashion id.
                    FashionStrenEffectId = GameMap.getFashionStrenEffectId(fashionId, _fashionStar);
                }
            }
        }

        private byte _weaponStar;
        public byte WeaponStar {
            get {
                return _weaponStar;
            }
            set {
                _weaponStar = value;
                if (this is PlayerVo || Type == 100 || Type == 101 || Type == 405) {
                    // Uses the same GameMap lookup as the fashion effect, passing the weapon id
                    // and its star.
                    WeaponStrenEffectId = GameMap.getFashionStrenEffectId(WeaponId, _weaponStar);
                }
            }
        }

        private byte _wingStar;
        public byte WingStar
        {
            get {
                return _wingStar;
            }
            set
            {
                // Only stores the value; no path or effect is derived from it.
                _wingStar = value;
            }
        }

        /// 翅膀id
		private uint _wingId;
		public uint WingId {
			get {
				return _wingId;
			}
			set {
				_wingId = value;
                // Other types keep their previous wing paths.
                if (this is PlayerVo || Type == 100 || Type == 101 || Type == 405) {
                    wingModelUrl = GameMap.getWingModelUrl(_wingId);
                    wingMapping = GameMap.getWingMappingUrl(_wingId);
                }
			}
		}
        public int Index;

        public Action<BaseDisplay> ModelLoadCallBack;
    }
}
