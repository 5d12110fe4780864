/*
 * The map messages of the server. 4_2 puts the player on a map: the map data is loaded once, the
 * views and displays of the old map go, the player's display, the NPCs, the monsters of its elements and
 * the map points of the new one are made, the camera follows the player, 4_3 tells the server the
 * map is entered and MapMode sends 40010 (the first time also AppFacde.InitAfterIntoScene); a city
 * opens the main screens, another map the battle view (and a copy its target).
 * 4_4 and 4_5 bring and take the other players, 4_18 walks them; 4_1 answers a map change, 4_14
 * sets the phase, 4_15 ends the map's fight, 4_28 takes a picked element and 4_30/4_31 bring the
 * map's cheer.
 */
using System.Collections;
using Assets.Scripts.com.game.utils.Tile;
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.copy;
using Assets.Scripts.com.game.module.CopyTarget;
using Com.Game.Module.Copy;
using com.game.module.Guide;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net.interfaces;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.u3d.bases.display.effect;
using com.u3d.bases.display.vo;
using com.u3d.bases.map;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace com.game.module.map
{
    public class MapControl : BaseControl<MapControl>
    {
        /// <summary>
        /// Static, so it stays set across map changes; it is false only until the first EnterMap
        /// finishes, and it decides whether views are closed and whether AppFacde's one-time setup
        /// runs.
        /// </summary>
        private static bool _intoScene;
        private MyCamera _myCamera;
        public bool CanChangeBody = true;

        public static bool isCityMap
        {
            // False when no map has been parsed yet; otherwise true only for maps of type COMMON.
            get { return AppMap.Instance.mapParser.MapVo != null && AppMap.Instance.mapParser.MapVo.type == (int)MapType.COMMON; }
        }

        public static bool isBeginnersCopy(uint mapId)
        {
            return Singleton<GuideModel>.Instance.IsFirstGuideMap(mapId);
        }

        public SysMapVo CurMapVo
        {
            get { return AppMap.Instance.mapParser.MapVo; }
        }

        public MyCamera MyCamera
        {
            // Created on first use and reused for every later map.
            get
            {
                if (_myCamera == null)
                    _myCamera = MyCamera.Create();
                return _myCamera;
            }
        }

        protected override void NetListener()
        {
            // Server commands arrive as numeric strings, each bound to one handler; for example
            // 1026 goes to Fun_4_2.
            AppNet.main.addCMD("1025", Fun_4_1);
            AppNet.main.addCMD("1026", Fun_4_2);
            AppNet.main.addCMD("1028", Fun_4_4);
            AppNet.main.addCMD("1029", Fun_4_5);
            AppNet.main.addCMD("1038", Fun_4_14);
            AppNet.main.addCMD("1039", Fun_4_15);
            AppNet.main.addCMD("1042", Fun_4_18);
            AppNet.main.addCMD("1050", Fun_4_26);
            AppNet.main.addCMD("1051", Fun_4_27);
            AppNet.main.addCMD("1052", Fun_4_28);
            AppNet.main.addCMD("1054", Fun_4_30);
            AppNet.main.addCMD("1055", Fun_4_31);
        }

        private void Fun_4_1(INetData data)
        {
            MapSwitchMsg_4_1 msg = new MapSwitchMsg_4_1();
            msg.read(data.GetMemoryStream());
            // Only a failed change is handled here: the scene-changing flag is cleared and the
            // error code is shown.
            if (msg.code != 0)
            {
                Singleton<MapMode>.Instance.IsChangingScene = false;
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_4_2(INetData data)
        {
            MapSightMsg_4_2 msg = new MapSightMsg_4_2();
            msg.read(data.GetMemoryStream());
            // The camp is taken from every 4_2, even when the map is not rebuilt.
            MeVo.instance.fightCamp = msg.camp;
            // Same map with the player already shown: only the phase is updated and nothing is
            // rebuilt.
            if (msg.mapId == AppMap.Instance.mapParser.MapId && AppMap.Instance.me != null)
            {
                AppMap.Instance.mapParser.Phase = MapMode.CUR_MAP_PHASE = msg.phase;
                return;
            }
            // Positions come in hundredths, so 1250 and 800 become 12.5 and 8.
            EnterMap(msg.mapId, msg.phase, msg.x / 100f, msg.y / 100f);
        }

        /// <summary>
        /// Puts the player on the map at (x, z), or at the map's born point when both are 0.
        /// </summary>
        public void EnterMap(uint mapId, int phase, float x, float z)
        {
            MapMode mode = Singleton<MapMode>.Instance;
            // Stays set for the whole rebuild and is cleared after the enter confirm is sent.
            mode.IsChangingScene = true;
            // The shared map data is loaded once; the load callback repeats this same call with
            // its original arguments.
            if (!MapParser.IsDataLoaded)
            {
                AssetManager.Instance.LoadAsset<TextAsset>(MapParser.MAP_DATA_URL, delegate(TextAsset asset)
                {
                    MapParser.Init(asset.bytes);
                    EnterMap(mapId, phase, x, z);
                });
                return;
            }
            // The map loads under the loading view: it is entered once that view shows.
            com.game.module.loading.StartLoadingView loading = Singleton<com.game.module.loading.StartLoadingView>.Instance;
            // Open but not yet loaded: retried every 0.05 seconds until the loading view has its
            // object.
            if (loading.IsOpened && loading.gameObject == null)
            {
                vp_Timer.In(0.05f, delegate { EnterMap(mapId, phase, x, z); });
                return;
            }
            // On a change of map the views of the way here close, but the city's, which the battle's view hides.
            if (_intoScene) ViewManager.CloseAllView(false, loading);
            mode.DataUpdate(MapMode.UPDATE_CHANGE_SCENE);
            // The element manager is stopped before the map is cleared and started again only once
            // the player exists.
            Singleton<MapElemsMgr>.Instance.stop();
            AppMap.Instance.Clear();
            PlayerMgr.instance.Clear();
            // Parses the new map for this phase; mapDataVo below and the MapVo read by isCityMap
            // come from this call.
            AppMap.Instance.mapParser.Init(mapId, phase);
            MapMode.CUR_MAP_PHASE = phase;
            MapDataVo mapData = AppMap.Instance.mapParser.mapDataVo;
            MapElementVo born = mapData != null ? mapData.getBornPointVo() : null;
            // Both zero means no position was given: x 0 and z 0 take the born point, while x 0
            // and z 5 are kept; with no born point 0,0 is kept.
            if (x == 0 && z == 0 && born != null)
            {
                x = born.x;
                z = born.z;
            }
            MeVo me = MeVo.instance;
            me.mapId = mapId;
            me.X = x;
            // The map's z goes into Y, as in the other display values in this class.
            me.Y = z;
            // The walk to a target on this map goes on once the player's model (and controller) is there.
            me.ModelLoadCallBack = delegate { AutoRoad.intance.ContinueRoad(); };
            AppMap.Instance.CreateMe(me);
            Singleton<MapElemsMgr>.Instance.start();
            CreateNpcs(mapData);
            // Copy clear data is reset before the new map's monsters are made.
            CopyClearManager.Instance.clearCopyClearData();
            CreateMonsters(mapData, phase);
            CreateMapPoint(mapId);
            // Needs the display made by CreateMe above.
            MyCamera.MeTransform = AppMap.Instance.me.GoBase.transform;
            MyCamera.toNormal();
            mode.SendEnterConfirm();
            mode.IsChangingScene = false;
            mode.DataUpdate(MapMode.UPDATE_ENTER_MAP);
            Com.Game.Module.Story.StoryMode.Instance.TriggerStory(new Com.Game.Module.Story.ScriptEnterSceneEntry { SceneId = mapId.ToString() }, null);
            // Runs AppFacde.InitAfterIntoScene once, on the first entry, after the first map is
            // ready.
            if (!_intoScene)
            {
                _intoScene = true;
                AppFacde.instance.InitAfterIntoScene();
            }
            // isCityMap reads the map parsed above: a city swaps the battle view for the main
            // screen, and any other map does the reverse.
            if (isCityMap)
            {
                Singleton<BattleView>.Instance.CloseView();
                Singleton<main.MainView>.Instance.OpenView();
            }
            else
            {
                Singleton<main.MainView>.Instance.CloseView();
                Singleton<BattleView>.Instance.OpenView();
                // A copy map also shows its target, with the effect and text looked up for this
                // map id.
                if (CopyMode.isCopyMap(CurMapVo))
                {
                    CopyTargetModel target = Singleton<CopyTargetModel>.Instance;
                    Singleton<CopyTargetView>.Instance.showTargetView(target.getCopyTargetTypeEffectId(mapId), target.getCopyTargetDesc(mapId));
                }
            }
        }

        /// <summary>
        /// The monsters that the map places (its MONSTER elements, by SysMonsterVo id and wave): this
        /// phase's come in with the stats of their config row, the next phase's wait for 4_14.
        /// </summary>
        private void CreateMonsters(MapDataVo mapData, int phase)
        {
            MapMode mode = Singleton<MapMode>.Instance;
            // Cleared first, so monsters still waiting from the old map are dropped even when the
            // new map has no data.
            mode.waitMonList.Clear();
            if (mapData == null)
                return;
            for (int i = 0; i < mapData.elements.Length; i++)
            {
                MapElementVo element = mapData.elements[i];
                // Only the current wave and the next are used: in phase 2, group 2 is placed now,
                // group 3 waits, and groups 1 or 4 are skipped.
                if (element.itemType != ItemTypeConstant.MONSTER || (element.monsterGroup != phase && element.monsterGroup != phase + 1))
                    continue;
                MonsterVo vo = new MonsterVo();
                // The display id is the element's index plus one, so it is unique within the map
                // and the same on each entry.
                vo.Id = (ulong)(i + 1);
                vo.monsterId = (uint)element.id;
                vo.Name = vo.MonsterVO.name;
                vo.Level = vo.MonsterVO.lvl;
                vo.X = element.x;
                vo.Y = element.z;
                mode.GetMonsterBaseAttr(vo);
                // Starts with CurHp equal to Hp, read after GetMonsterBaseAttr has run.
                vo.CurHp = vo.Hp;
                if (element.monsterGroup == phase)
                    AppMap.Instance.CreateMonster(vo);
                else
                    mode.waitMonList.Add(vo);
            }
        }

        private void CreateNpcs(MapDataVo mapData)
        {
            if (mapData == null)
                return;
            foreach (MapElementVo element in mapData.elements)
            {
                if (element.itemType != ItemTypeConstant.NPC)
                    continue;
                SysNpcVo sysNpc = BaseDataMgr.instance.GetNpcVoById((ulong)element.id);
                NpcVo vo = new NpcVo();
                // The element id serves as both the display id and the NPC config id.
                vo.Id = (ulong)element.id;
                vo.NpcId = (uint)element.id;
                vo.Type = EnumDisplayType.NPC;
                vo.X = element.x;
                vo.Y = element.z;
                // Without a config row the NPC is still made, with no name or model.
                if (sysNpc != null)
                {
                    vo.Name = sysNpc.name;
                    vo.ModelID = sysNpc.model.ToString();
                    vo.ClothUrl = "Model/Monster/" + vo.ModelID + "/Model/BIP.assetbundle";
                }
                AppMap.Instance.CreateOther(new NpcDisplay(), vo);
            }
        }

        /// <summary>
        /// Shows the map points (transfers) of the current map.
        /// </summary>
        public void CreateMapPoint(uint mapId)
        {
            MapDataVo mapData = AppMap.Instance.mapParser.mapDataVo;
            // Nothing is made when the id is not the map parsed now, so a call for an earlier map
            // is ignored.
            if (mapData == null || mapData.transfers == null || mapId != AppMap.Instance.mapParser.MapId)
                return;
            foreach (MapTransferVo transfer in mapData.transfers)
            {
                DisplayVo vo = new DisplayVo();
                vo.Id = (ulong)transfer.id;
                vo.Type = EnumDisplayType.MAP_POINT;
                vo.X = transfer.x;
                vo.Y = transfer.z;
                // Looked up by Key first, so calling this again for the same map makes no
                // duplicate points.
                if (AppMap.Instance.GetDisplay(vo.Key) == null)
                    AppMap.Instance.CreateOther(new MapPointDisplay(), vo);
            }
        }

        private static PlayerVo ToPlayerVo(PMapRole role)
        {
            PlayerVo vo = new PlayerVo();
            vo.Id = role.id;
            vo.Name = role.name;
            vo.job = role.job;
            vo.sex = role.sex;
            vo.Level = role.level;
            vo.vip = role.vip;
            vo.fightCamp = role.fightCamp;
            // Same hundredths scale as in 4_2.
            vo.X = role.x / 100f;
            vo.Y = role.y / 100f;
            vo.Hp = role.hpFull;
            vo.CurHp = role.hpCur;
            vo.WeaponId = role.weaponId;
            vo.fashionId = role.fashionId;
            vo.WingId = role.wingId;
            // Taken from the current map, not from the message.
            vo.mapId = AppMap.Instance.mapParser.MapId;
            return vo;
        }

        private void Fun_4_4(INetData data)
        {
            MapRoleEnterMsg_4_4 msg = new MapRoleEnterMsg_4_4();
            msg.read(data.GetMemoryStream());
            foreach (PMapRole role in msg.roles)
            {
                // The player's own entry is skipped; his display already comes from EnterMap.
                if (role.id != MeVo.instance.Id)
                    PlayerMgr.instance.addPlayer(ToPlayerVo(role));
            }
        }

        private void Fun_4_5(INetData data)
        {
            MapRoleLeaveMsg_4_5 msg = new MapRoleLeaveMsg_4_5();
            msg.read(data.GetMemoryStream());
            foreach (ulong id in msg.roles)
                PlayerMgr.instance.removePlayer(id);
        }

        private void Fun_4_14(INetData data)
        {
            MapPhaseMsg_4_14 msg = new MapPhaseMsg_4_14();
            msg.read(data.GetMemoryStream());
            // The phase is stored on both the parser and MapMode, then the waiting wave is brought
            // in.
            AppMap.Instance.mapParser.Phase = MapMode.CUR_MAP_PHASE = msg.phase;
            RefreshMonster();
        }

        private void Fun_4_15(INetData data)
        {
            MapFinishMsg_4_15 msg = new MapFinishMsg_4_15();
            msg.read(data.GetMemoryStream());
            // Code 0 allows the next phase and any other code blocks it; listeners are told in
            // both cases.
            MapMode.CanGoToNextPhase = msg.code == 0;
            Singleton<MapMode>.Instance.DataUpdate((int)MapEvent.EVENT_COMPLETED);
        }

        private void Fun_4_18(INetData data)
        {
            MapSyncPathMsg_4_18 msg = new MapSyncPathMsg_4_18();
            msg.read(data.GetMemoryStream());
            PlayerDisplay player = AppMap.Instance.GetPlayer(msg.id.ToString());
            // Moves only other players that have a controller and a path of at least one step; the
            // controller is cast to ActionControler.
            if (player != null && player != AppMap.Instance.me && player.Controller != null && msg.paths.Count > 0)
                (player.Controller as ActionControler).SetMovePath(msg.paths);
        }

        /// <summary>The map's objects (collection points and the like) come in as traps of their config row.</summary>
        private void Fun_4_26(INetData data)
        {
            MapElemEnterMsg_4_26 msg = new MapElemEnterMsg_4_26();
            msg.read(data.GetMemoryStream());
            // Element and config ids stay as sent; x and y are in hundredths like other positions.
            foreach (PMapElem elem in msg.elems)
                Singleton<MapElemsMgr>.Instance.AddTrap(new TrapVo { Id = elem.id, TrapId = elem.elemId, X = elem.x / 100f, Y = elem.y / 100f });
        }

        private void Fun_4_27(INetData data)
        {
            MapElemLeaveMsg_4_27 msg = new MapElemLeaveMsg_4_27();
            msg.read(data.GetMemoryStream());
            foreach (uint id in msg.ids)
                Singleton<MapElemsMgr>.Instance.RemoveTrap(id);
        }

        private void Fun_4_28(INetData data)
        {
            MapElemRemoveMsg_4_28 msg = new MapElemRemoveMsg_4_28();
            msg.read(data.GetMemoryStream());
            // On a failed pick the error is shown and the element stays.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<MapElemsMgr>.Instance.RemoveTrap(msg.id);
        }

        private void Fun_4_30(INetData data)
        {
            MapEmbraveInfoMsg_4_30 msg = new MapEmbraveInfoMsg_4_30();
            msg.read(data.GetMemoryStream());
            // The info reply and the cheer reply both end in the same MapMode update, 40005,
            // carrying map id, damage bonus and time.
            ShowGuWu(msg.id, msg.hurtAdd, msg.time);
        }

        private void Fun_4_31(INetData data)
        {
            MapEmbraveMsg_4_31 msg = new MapEmbraveMsg_4_31();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            ShowGuWu(msg.id, msg.hurtAdd, msg.time);
        }

        private void ShowGuWu(uint mapId, uint hurtAdd, int time)
        {
            GuWuVO vo = new GuWuVO();
            vo.mapID = mapId;
            vo.hurtRate = hurtAdd;
            vo.time = time;
            Singleton<MapMode>.Instance.DataUpdateWithParam(40005, vo);
        }

        public void RequestGuWuInfo(int mapId)
        {
            Singleton<MapMode>.Instance.RequestEmbraveInfo((uint)mapId);
        }

        public void RequestGuWu(int mapId)
        {
            Singleton<MapMode>.Instance.RequestEmbrave((uint)mapId);
        }

        public void PickElemBuff(ulong id)
        {
            Singleton<MapMode>.Instance.RequestPickElem((uint)id);
        }

        public void changeSceneByTransPoint(MapTransferVo transferVo)
        {
            // Null targets and targets of 0 or below are ignored.
            if (transferVo != null && transferVo.tar_Map > 0)
                Singleton<MapMode>.Instance.changeScene((uint)transferVo.tar_Map);
        }

        /// <summary>
        /// A pet whose model comes in dead lies dead.
        /// </summary>
        public void DoPetDeath(PetDisplay display)
        {
            if (display.Controller != null)
                display.Controller.DoDeath();
        }

        /// <summary>
        /// On a map without sync, another player whose pet died brings in his next living pet.
        /// </summary>
        public IEnumerator CheckAuthChangeTrump(PlayerVo master)
        {
            // Waits one second before looking, and brings in at most one pet per call: the first
            // living one without a display.
            yield return new WaitForSeconds(1f);
            PlayerDisplay player = AppMap.Instance.GetPlayer(master.Id.ToString());
            // Stops quietly if the player has gone or has no controller yet.
            if (player == null || player.Controller == null)
                yield break;
            foreach (TrumpVo vo in master.lingBaoList)
            {
                if (vo.CurHp > 0 && player.GetPetDisplay((uint)vo.Id) == null)
                {
                    player.ResetPet(vo);
                    yield break;
                }
            }
        }

        public void doUICamera(bool value)
        {
            if (MyCamera.UiCamera != null)
                MyCamera.UiCamera.enabled = value;
        }

        public void CreateGuardTeammates()
        {
            foreach (PlayerVo vo in Singleton<Com.Game.Module.GuardShengZong.GuardMode>.Instance.teammateAttrs)
                PlayerMgr.instance.addPlayer(vo);
        }

        public void ChangeDungeonLeftTime(uint leftTime)
        {
            // Example: with the server at 1000 and 300 left, the end is 1300, and listeners are
            // told through REMAIN.
            MapMode.EndTimestamp = ServerTime.Instance.Timestamp + (int)leftTime;
            Singleton<MapMode>.Instance.DataUpdate((int)MapEvent.REMAIN);
        }

        /// <summary>
        /// Brings in the monsters waiting for the next wave.
        /// </summary>
        public void RefreshMonster()
        {
            MapMode mode = Singleton<MapMode>.Instance;
            // Every waiting monster is created, then the list is emptied so a later call adds none
            // twice.
            foreach (MonsterVo vo in mode.waitMonList)
                AppMap.Instance.CreateMonster(vo);
            mode.waitMonList.Clear();
        }

        /// <summary>
        /// Drops goods at (x, z), flying in from (fromX, fromZ) when that is given; picking it up
        /// is DropGoodsController's.
        /// </summary>
        public void CreateDrop(uint goodsId, float x, float z, bool isMedicine, float fromX, float fromZ, int num)
        {
            BaseDisplay display = new BaseDisplay();
            // The object's name carries the type (1 for medicine, 3 otherwise), the goods id and
            // the count, so 5 of medicine 2001 gives "1-2001-5".
            display.GoBase.name = (isMedicine ? 1 : 3) + "-" + goodsId + "-" + num;
            display.GoBase.transform.parent = AppMap.Instance.Root.transform;
            DropGoodsController drop = display.GoBase.AddComponent<DropGoodsController>();
            drop.Me = display;
            Vector3 to = new Vector3(x, 0, z);
            // Both zero means no start point: the goods appear at once, with no tween.
            if (fromX == 0 && fromZ == 0)
            {
                display.GoBase.transform.position = to;
                return;
            }
            display.GoBase.transform.position = new Vector3(fromX, 0, fromZ);
            Hashtable args = new Hashtable();
            args.Add("time", 0.5f);
            args.Add("position", to);
            // Moves from the start point to the target in half a second.
            iTween.MoveTo(display.GoBase, args);
        }

        /// <summary>
        /// Where the goods a hurt monster drops land: walkable points on a ring of one unit around
        /// it, spread evenly from a random angle (the monster's own point where none is walkable).
        /// </summary>
        public System.Collections.Generic.List<Vector3> GetDropHurtPoints(float x, float z, int count)
        {
            System.Collections.Generic.List<Vector3> points = new System.Collections.Generic.List<Vector3>();
            float start = Random.Range(0f, 360f);
            for (int i = 0; i < count; i++)
            {
                // Vector3.forward turned about the up axis gives a point one unit away; with count
                // 4 and a start of 30 degrees, angles 30, 120, 210 and 300 are used, and a count
                // of 0 returns an empty list.
                Vector3 point = Quaternion.AngleAxis(start + i * 360f / count, Vector3.up) * Vector3.forward + new Vector3(x, 0, z);
                // An unwalkable ring point falls back to the monster's own point, so each of the
                // count steps adds one point.
                points.Add(AppMap.Instance.mapParser.isCanMove(point.x, point.z) ? point : new Vector3(x, 0, z));
            }
            return points;
        }

        /// <summary>
        /// The walkable tile of a map nearest to a tile (x and z of pos).
        /// </summary>
        public Vector3 getWabaoNewPoint(uint mapId, Vector3 pos)
        {
            // Reads the data of the given map by id rather than the map in view.
            MapDataVo vo = MapParser.GetMapDataVo(mapId, 1);
            // Without tile data the given position is returned unchanged.
            if (vo == null || vo.tiles == null)
                return pos;
            // A new Astar is built on each call.
            Astar astar = new Astar();
            astar.Init(vo);
            Node node = astar.checkNode(new Vector2(pos.x, pos.z));
            // The node's y is the map's z, and pos.y is kept.
            return node == null ? pos : new Vector3(node.x, pos.y, node.y);
        }

        /// <summary>
        /// The music of a map's phase: bgMusic lists one name per phase.
        /// </summary>
        public string GetMapBackMusicName(uint mapId, int phase)
        {
            SysMapVo vo = BaseDataMgr.instance.GetMapVo(mapId);
            // No config row or no music gives null.
            if (vo == null || string.IsNullOrEmpty(vo.bgMusic))
                return null;
            string[] names = vo.bgMusic.Split(',');
            // Phase 1 takes the first name; with "a,b,c", phase 0 or below gives a and phase 5
            // gives c.
            return names[Mathf.Clamp(phase - 1, 0, names.Length - 1)];
        }
    }
}
