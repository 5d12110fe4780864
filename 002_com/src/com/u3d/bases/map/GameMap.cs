/*
 * The displays of the current map: the player (me), other players, monsters, pets, traps, NPCs,
 * guards and map points, each kept by its Key ("Type_Id") and in the list of its kind. Create*
 * builds a display from its vo and parents it under the map root; remove and Clear dispose them.
 * The static get*Url helpers turn equipment ids into model and effect paths.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.vo;
using UnityEngine;

namespace com.u3d.bases.map
{
    /// <summary>
    /// Owns every display on the current map. Each Create method sets the vo's type and asset
    /// paths, builds the display, and goes through Add, which parents it under Map/Roles, calls
    /// SetVo to start the model load and indexes it by Key. Typed displays also join their own
    /// list; NPCs, map points and guards join _otherList. remove takes a display out of the index
    /// and the lists and disposes it, and Clear does this for all of them. Lookups go by Key, by
    /// type and id, or by scanning a list. The static url helpers turn equipment and wing ids into
    /// asset paths.
    /// </summary>
    public class GameMap : BaseMap
    {
        private const int TYPE_PLAYER = 100;
        private const int TYPE_MONSTER = 400;
        private const int TYPE_PET = 402;
        /// <summary>
        /// GetDisplay(id, type) looks up type_id, so 405 keeps a follower apart from a player with
        /// the same id.
        /// </summary>
        private const int TYPE_FOLLOW = 405;

        public MapParser mapParser = new MapParser();
        public ClickVo clicker;
        public List<PlayerDisplay> playerList = new List<PlayerDisplay>();
        public List<MonsterDisplay> monsterList = new List<MonsterDisplay>();
        public List<PetDisplay> petList = new List<PetDisplay>();
        public List<TrapDisplay> trapList = new List<TrapDisplay>();
        private readonly List<BaseDisplay> _otherList = new List<BaseDisplay>();
        /// <summary>
        /// Indexes every display made here, me and guards included, while the lists hold the typed
        /// ones.
        /// </summary>
        private readonly Dictionary<string, BaseDisplay> _displays = new Dictionary<string, BaseDisplay>();
        private GameObject _root;

        public GameMap()
        {
            clicker = new ClickVo(this);
        }

        public int MonsterNumber
        {
            get { return monsterList.Count; }
        }

        /// <summary>
        /// The map's root object, "Map", holding "Stages" for the scene and "Roles" for displays.
        /// </summary>
        public GameObject Root
        {
            get
            {
                // Built lazily on first use; once the Map object is destroyed, Unity's null check
                // makes _root compare equal to null, and a fresh tree is built.
                if (_root == null)
                {
                    _root = new GameObject("Map");
                    new GameObject("Stages").transform.parent = _root.transform;
                    new GameObject("Roles").transform.parent = _root.transform;
                }
                return _root;
            }
        }

        public MeDisplay CreateMe(MeVo vo)
        {
            vo.Type = TYPE_PLAYER;
            SetRoleUrl(vo);
            // me does not go into playerList; AllActionDisplays and GetPlayer check it separately.
            me = new MeDisplay();
            Add(me, vo);
            return me;
        }

        public PlayerDisplay CreatePlayer(PlayerVo vo)
        {
            vo.Type = TYPE_PLAYER;
            SetRoleUrl(vo);
            PlayerDisplay display = new PlayerDisplay();
            Add(display, vo);
            playerList.Add(display);
            return display;
        }

        public FollowDisplay CreateFollow(PlayerVo vo)
        {
            // Followers share playerList with players but carry type 405.
            vo.Type = TYPE_FOLLOW;
            SetRoleUrl(vo);
            FollowDisplay display = new FollowDisplay();
            Add(display, vo);
            playerList.Add(display);
            return display;
        }

        public MonsterDisplay CreateMonster(MonsterVo vo)
        {
            vo.Type = TYPE_MONSTER;
            MonsterDisplay display = new MonsterDisplay();
            MonsterDisplay.SetMonsterUrl(vo);
            Add(display, vo);
            monsterList.Add(display);
            return display;
        }

        public PetDisplay CreatePet(TrumpVo vo)
        {
            vo.Type = TYPE_PET;
            vo.ModelID = vo.SysTrump.model.ToString();
            vo.ClothUrl = "Model/Monster/" + vo.ModelID + "/Model/BIP.assetbundle";
            // The material file is named by trump_res, not by the model id.
            vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + vo.SysTrump.trump_res + ".assetbundle";
            PetDisplay display = new PetDisplay();
            Add(display, vo);
            petList.Add(display);
            return display;
        }

        public TrapDisplay CreateTrap(TrapVo vo)
        {
            vo.ClothUrl = "Model/Monster/" + vo.SysTrapVo.res + "/Model/BIP.assetbundle";
            vo.Mapping = "Model/Monster/" + vo.SysTrapVo.res + "/FBX/Materials/" + vo.SysTrapVo.print + ".assetbundle";
            TrapDisplay display = new TrapDisplay();
            Add(display, vo);
            trapList.Add(display);
            return display;
        }

        public GuardDisplay CreateGuard(GuardVo vo)
        {
            // Guards skip Add because CreateGuardDisplay has already called SetVo: the display is
            // only reparented and indexed, and the lists are not pruned.
            GuardDisplay display = GuardDisplay.CreateGuardDisplay(vo);
            display.GoBase.transform.parent = Root.transform.Find("Roles");
            _otherList.Add(display);
            _displays[vo.Key] = display;
            return display;
        }

        /// <summary>
        /// Adds a display that has no list of its own (an NPC or a map point).
        /// </summary>
        public T CreateOther<T>(T display, DisplayVo vo) where T : BaseDisplay
        {
            Add(display, vo);
            _otherList.Add(display);
            return display;
        }

        private void Add(BaseDisplay display, DisplayVo vo)
        {
            // Displays disposed by their owners (a player's pets) leave the lists here.
            playerList.RemoveAll(d => d.GoBase == null);
            monsterList.RemoveAll(d => d.GoBase == null);
            petList.RemoveAll(d => d.GoBase == null);
            trapList.RemoveAll(d => d.GoBase == null);
            // Parented before SetVo, so the localPosition that SetVo writes from vo.X and vo.Y is
            // relative to Roles.
            display.GoBase.transform.parent = Root.transform.Find("Roles");
            display.SetVo(vo);
            // A vo whose Key is already indexed replaces the earlier display in _displays without
            // disposing it; that earlier display stays in its list.
            _displays[vo.Key] = display;
        }

        private static void SetRoleUrl(PlayerVo vo)
        {
            SysRoleBaseInfoVo info = vo.SysRoleBaseInfo;
            // A vo without a base-info row keeps the ModelID and ClothUrl it already had.
            if (info == null)
                return;
            vo.ModelID = info.Model;
            vo.ClothUrl = "Model/Role/" + info.Model + "/Model/BIP.assetbundle";
            vo.fashionId = vo.fashionId; // the setter sets the material path from the model
        }

        public void remove(BaseDisplay display)
        {
            if (display == null)
                return;
            // A display whose vo was never set has no Key, because Key reads Vo.Key.
            if (display.GetVo() != null)
                _displays.Remove(display.Key);
            // For a display of another kind the cast gives null, and Remove finds nothing, so one
            // call per list covers every kind.
            playerList.Remove(display as PlayerDisplay);
            monsterList.Remove(display as MonsterDisplay);
            petList.Remove(display as PetDisplay);
            trapList.Remove(display as TrapDisplay);
            _otherList.Remove(display);
            if (display == me)
                me = null;
            // Disposed only after it has been unindexed, while Key could still be read.
            display.Dispose();
        }

        /// <summary>
        /// Disposes every display of the map, the player's included.
        /// </summary>
        public void Clear()
        {
            // The values are copied first because remove edits _displays during the loop, and
            // enumerating the live collection would throw.
            List<BaseDisplay> all = new List<BaseDisplay>(_displays.Values);
            foreach (BaseDisplay display in all)
                remove(display);
            // A second pass, over a copy of _otherList, reaches any display in it that the index
            // no longer holds.
            foreach (BaseDisplay display in _otherList.ToArray())
                remove(display);
            clicker.SaveClicker(null);
        }

        /// <summary>
        /// The fighting displays of the map: the player, players, pets and monsters.
        /// </summary>
        public List<ActionDisplay> AllActionDisplays()
        {
            List<ActionDisplay> list = new List<ActionDisplay>();
            // me comes first, then players (followers included), then pets and monsters; each call
            // builds a fresh list.
            if (me != null)
                list.Add(me);
            list.AddRange(playerList.ConvertAll(d => (ActionDisplay)d));
            list.AddRange(petList.ConvertAll(d => (ActionDisplay)d));
            list.AddRange(monsterList.ConvertAll(d => (ActionDisplay)d));
            return list;
        }

        public BaseDisplay GetDisplay(string key)
        {
            BaseDisplay display;
            return _displays.TryGetValue(key, out display) ? display : null;
        }

        public BaseDisplay GetDisplay(string id, int type)
        {
            // For id "7" and type 400 this looks up "400_7".
            return GetDisplay(type + "_" + id);
        }

        public PlayerDisplay GetPlayer(string id)
        {
            // Ids are compared as strings, so id must be the plain decimal form of Id: "12"
            // matches, but "012" does not.
            if (me != null && me.GetVo().Id.ToString() == id)
                return me;
            return playerList.Find(d => d.GetVo().Id.ToString() == id);
        }

        public MonsterDisplay GetMonster(string id)
        {
            return monsterList.Find(d => d.GetVo().Id.ToString() == id);
        }

        public PetDisplay GetPet(string id)
        {
            return petList.Find(d => d.GetVo().Id.ToString() == id);
        }

        public TrapDisplay GetTrapDisplay(ulong id)
        {
            return trapList.Find(d => d.GetVo().Id == id);
        }

        public NpcDisplay GetNpcDisplay(uint npcId)
        {
            foreach (BaseDisplay display in _otherList)
            {
                NpcVo vo = display.GetVo() as NpcVo;
                // ServerNpcDisplay entries are passed over here; GetServerNpc finds them by the
                // vo's Id.
                if (display is NpcDisplay && !(display is ServerNpcDisplay) && vo != null && vo.NpcId == npcId)
                    return display as NpcDisplay;
            }
            return null;
        }

        public NpcDisplay GetNpc(string npcId)
        {
            uint id;
            // A non-numeric or out-of-range id returns null instead of throwing.
            return uint.TryParse(npcId, out id) ? GetNpcDisplay(id) : null;
        }

        public ServerNpcDisplay GetServerNpc(uint id)
        {
            return _otherList.Find(d => d is ServerNpcDisplay && d.GetVo().Id == id) as ServerNpcDisplay;
        }

        public static string getWeaponUrl(uint weaponId, byte job)
        {
            // 0 means no weapon; job plays no part in the path.
            if (weaponId == 0)
                return null;
            SysEquipVo equip = BaseDataMgr.instance.getEquipVo(weaponId);
            // A positive resource_id replaces the weapon id in the path: weapon 3001 with
            // resource_id 20 gives Model/Weapon/20.assetbundle, and with none it gives
            // Model/Weapon/3001.assetbundle.
            return "Model/Weapon/" + (equip != null && equip.resource_id > 0 ? (uint)equip.resource_id : weaponId) + ".assetbundle";
        }

        public static string getWeaponEffectUrl(uint weaponId)
        {
            // Id 0, an unknown id, or an equip with an empty display field all give null.
            SysEquipVo equip = weaponId == 0 ? null : BaseDataMgr.instance.getEquipVo(weaponId);
            if (equip == null || string.IsNullOrEmpty(equip.display))
                return null;
            return UrlUtils.GetMainEffectUrl(equip.display);
        }

        /// <summary>
        /// The strengthening effect for a star: skin_effect lists star, effect pairs, and the last pair
        /// whose star is reached wins.
        /// </summary>
        public static string getFashionStrenEffectId(uint equipId, byte star)
        {
            SysEquipVo equip = equipId == 0 ? null : BaseDataMgr.instance.getEquipVo(equipId);
            if (equip == null || string.IsNullOrEmpty(equip.skin_effect))
                return null;
            int[] pairs = StringUtils.GetArrayStringToInt(equip.skin_effect);
            string effect = null;
            // The condition i + 1 < Length drops a trailing odd entry. With pairs parsed as
            // 3,901,6,902 and star 5, 5 >= 3 picks 901 and 5 < 6 keeps it, giving "901"; star 7
            // gives "902"; star 2 gives null.
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                if (star >= pairs[i])
                    effect = pairs[i + 1].ToString();
            }
            return effect;
        }

        public static string getWingModelUrl(uint wingId)
        {
            // Wing 0 means none and gives null; wing 5 gives Model/Wing/5/Model/BIP.assetbundle.
            return wingId == 0 ? null : "Model/Wing/" + wingId + "/Model/BIP.assetbundle";
        }

        public static string getWingMappingUrl(uint wingId)
        {
            // The material is named after the wing id as well: wing 5 gives
            // Model/Wing/5/FBX/Materials/5.assetbundle.
            return wingId == 0 ? null : "Model/Wing/" + wingId + "/FBX/Materials/" + wingId + ".assetbundle";
        }
    }
}
