/*
 * Wires up the game's module controllers and map interaction. AppFacde.Init forces a long list of
 * controller singletons into existence. InitAfterIntoScene creates further controllers and fires a
 * series of data requests; unless the run mode is NONE, it also reports the role's current state
 * to the SDK as JSON. AppMap extends GameMap: hitCallback reacts to taps on map displays by their
 * type, and Update polls the player's position against the current map's transfer points, using
 * the hitMapPoint latch so that each point fires once until the player steps off. AppNet holds
 * static network settings, including the Main reference that InitAfterIntoScene calls into.
 */
using Assets.Scripts.com.game.utils.Tile;
using com.game.autoroad;
using com.game.consts;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Activity;
using Com.Game.Module.Copy;
using Com.Game.Module.Friend;
using com.game.module.login;
using com.game.module.map;
using Com.Game.Module.Medal;
using Com.Game.Module.Role;
using com.game.module.StarMaze;
using com.game.module.test;
using com.game.start;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.map;
using System;
using UnityEngine;
namespace com.game
{
    /// <summary>
    /// Used through the single static instance; Init and InitAfterIntoScene are two separate passes
    /// over the module controllers, and the second also talks to the SDK.
    /// </summary>
    public class AppFacde
    {
        public static readonly AppFacde instance = new AppFacde();
        public void Init()
        {
            // Reading Instance and discarding the ToString result serves only to create each
            // controller here, in list order. Any setup a controller does on construction
            // therefore happens in this sequence.
            Singleton<MapControl>.Instance.ToString();
            Singleton<LoginControl>.Instance.ToString();
            Singleton<Com.Game.Module.Role.GoodsControl>.Instance.ToString();
            Singleton<Com.Game.Module.Role.RoleControl>.Instance.ToString();
            Singleton<ClosetControl>.Instance.ToString();
            Singleton<Com.Game.Module.Equip.Equip1Control>.Instance.ToString();
            Singleton<Com.Game.Module.Copy.AwardControl>.Instance.ToString();
            Singleton<Com.Game.Module.Chat.ChatControl>.Instance.ToString();
            Singleton<com.game.module.Mail.MailControl>.Instance.ToString();
            Singleton<com.game.module.Store.StoreControl>.Instance.ToString();
            Singleton<Com.Game.Module.SystemSetting.SystemSettingControl>.Instance.ToString();
            Singleton<Com.Game.Module.Arena.ArenaControl>.Instance.ToString();
            Singleton<Com.Game.Module.Boss.BossControl>.Instance.ToString();
            Singleton<Com.Game.Module.GoldBox.GoldBoxControl>.Instance.ToString();
            Singleton<Com.Game.Module.GoldHit.GoldHitControl>.Instance.ToString();
            Singleton<Com.Game.Module.GoldSilverIsland.GoldSilverIslandControl>.Instance.ToString();
            Singleton<Com.Game.Module.LuckWand.LuckWandControl>.Instance.ToString();
            Singleton<Com.Game.Module.Treasure.TreasureControl>.Instance.ToString();
            Singleton<Com.Game.Module.Activity.ActivityControl>.Instance.ToString();
            Singleton<Com.Game.Module.Guild.GuildControl>.Instance.ToString();
            Singleton<Assets.Scripts.com.game.module.VIP.VIPControl>.Instance.ToString();
            Singleton<Com.Game.Module.LuckDraw.LuckDrawControl>.Instance.ToString();
            Singleton<Com.Game.Module.Buff.BuffControl>.Instance.ToString();
            Singleton<Com.Game.Module.ClimbTower.ClimbTowerControl>.Instance.ToString();
            Singleton<Com.Game.Module.PvpDuel.PVPDuelControl>.Instance.ToString();
            Singleton<Com.Game.Module.Adventure.AdventureControl>.Instance.ToString();
            Singleton<Com.Game.Module.Trump.TrumpChoiceControl>.Instance.ToString();
            Singleton<Com.Game.Module.GuardShengZong.GuardControl>.Instance.ToString();
            Singleton<com.game.module.DailyGoal.DailyGoalControl>.Instance.ToString();
            Singleton<com.game.module.LoginAward.LoginAwardControl>.Instance.ToString();
            Singleton<Com.Game.Module.TopList.RankControl>.Instance.ToString();
            Singleton<com.game.module.Quiz.QuizControl>.Instance.ToString();
            Singleton<Com.Game.Module.Guild.GuildBoss.GuildBossControl>.Instance.ToString();
            Singleton<Com.Game.Module.SummonBoss.BossRandomControl>.Instance.ToString();
            Singleton<Com.Game.Module.FiveRefine.FiveRefineControl>.Instance.ToString();
            Singleton<com.game.module.tiangong.TianGongControl>.Instance.ToString();
            Singleton<com.game.module.GiftLuckyRoulette.GiftLuckyRouletteControl>.Instance.ToString();
            Singleton<Com.Game.Module.TeamCopy.TeamCopyControl>.Instance.ToString();
            Singleton<Assets.Scripts.com.game.module.Alchemy.Wing.WingControl>.Instance.ToString();
            Singleton<Assets.Scripts.com.game.module.Alchemy.Polish.RuneControl>.Instance.ToString();
            Singleton<Assets.Scripts.com.game.module.Flower.FlowerControl>.Instance.ToString();
            Singleton<Com.Game.Module.Trump.TrumpControl>.Instance.ToString();
            Singleton<Com.Game.Module.Trump.LingBaoGroupControl>.Instance.ToString();
            Singleton<Assets.Scripts.com.game.module.RedPacket.RedPacketControl>.Instance.ToString();
            Singleton<com.game.module.GuildBattle.GuildBattleControl>.Instance.ToString();
            Singleton<Com.Game.Module.Exploration.ExplorationControl>.Instance.ToString();
            Singleton<com.game.module.ChangeName.ChangeNameControl>.Instance.ToString();
            Singleton<Assets.Scripts.com.game.module.Alchemy.Polish.MarkControl>.Instance.ToString();
            Singleton<Com.Game.Module.Trump.TrumpMarkControl>.Instance.ToString();
            Singleton<com.game.module.GuardSprite.GuardSpriteControl>.Instance.ToString();
            // TaskControl is listed here and again in InitAfterIntoScene, so it is touched in both
            // passes.
            Singleton<com.game.module.Task.TaskControl>.Instance.ToString();
            Singleton<Assets.Scripts.com.game.module.RecycleShop.RecycleShopControl>.Instance.ToString();
            Singleton<com.game.module.Experience.ExperienceControl>.Instance.ToString();
            Singleton<Assets.Scripts.com.game.module.KingWar.KingWarControl>.Instance.ToString();
            Singleton<Assets.Scripts.com.game.module.Wabao.DiggerControl>.Instance.ToString();
            Singleton<com.game.module.InvestPlan.InvestPlanControl>.Instance.ToString();
            Singleton<com.game.module.WildBoss.WildBossControl>.Instance.ToString();
            Singleton<com.game.module.StarMaze.StarMazeControl>.Instance.ToString();
            Singleton<com.game.module.TopLevel.TopLevelControl>.Instance.ToString();
        }
        /// <summary>
        /// Creates the controllers that are not part of Init, then calls request and open methods.
        /// Every call runs each time this method is invoked.
        /// </summary>
        public void InitAfterIntoScene()
        {
            Singleton<com.game.module.Mall.MallControl>.Instance.ToString();
            Singleton<CopyControl>.Instance.ToString();
            Singleton<com.game.module.Task.TaskControl>.Instance.ToString();
            Singleton<SkillControl>.Instance.ToString();
            Singleton<FriendControl>.Instance.ToString();
            Singleton<Com.Game.Module.Exchange.ExchangeControl>.Instance.ToString();
            Singleton<Assets.Scripts.com.game.module.Alchemy.Polish.PolishControl>.Instance.ToString();
            Singleton<com.game.module.ShenMoDian.ShenMoDianControl>.Instance.ToString();
            Singleton<com.game.module.PVPLd.PVPLuanDouControl>.Instance.ToString();
            Singleton<Assets.Scripts.com.game.module.Power.PowerControl>.Instance.ToString();
            Singleton<com.game.module.PrimordialSpirit.PrimordialSpiritControl>.Instance.ToString();
            Singleton<Assets.Scripts.com.game.module.ZiFu.ZiFuControl>.Instance.ToString();
            Singleton<com.game.module.marry.MarryControl>.Instance.ToString();
            Singleton<CollectControl>.Instance.ToString();
            Singleton<MountControl>.Instance.ToString();
            // From here on, each line calls a method on the singleton rather than only creating
            // it. The calls run in the order written, and several of them go to the same
            // ActivityMode and InvestPlanControl instances.
            Singleton<Assets.Scripts.com.game.module.Alchemy.Refine.RefineControl>.Instance.GetAddRateList();
            Singleton<MedalControl>.Instance.RequestMedalInfo();
            Singleton<Com.Game.Module.Buff.BuffControl>.Instance.RequestBuffList();
            Singleton<Assets.Scripts.com.game.module.StateLevel.StateLevelControl>.Instance.requestLevelInfo();
            Singleton<ActivityMode>.Instance.ApplyOnlineGiftInfo();
            Singleton<ActivityMode>.Instance.QueryTestMode();
            Singleton<ActivityMode>.Instance.ApplyLevelGiftInfo();
            Singleton<ActivityMode>.Instance.ApplyZhanliGiftInfo();
            Singleton<ActivityMode>.Instance.ApplyGetGongGao(1);
            Singleton<ActivityMode>.Instance.ApplyGetGongGao(2);
            Singleton<Assets.Scripts.com.game.module.Wabao.DiggerModle>.Instance.Request67_1();
            Singleton<com.game.module.Mall.MallControl>.Instance.RequestFirstPayInfo();
            Singleton<com.game.module.InvestPlan.InvestPlanControl>.Instance.RequestInvestPlanInfo();
            Singleton<com.game.module.InvestPlan.InvestPlanControl>.Instance.RequestActivitiesInfo();
            Singleton<com.game.module.InvestPlan.InvestPlanControl>.Instance.RequestHaoliInfo();
            Singleton<Com.Game.Module.TeamCopy.TeamCopyMode>.Instance.GetTeamCopyInfo();
            Singleton<Com.Game.Module.Trump.TrumpControl>.Instance.SendRequestTrumpPoint();
            Singleton<CollectView>.Instance.OpenView();
            // When RunMode is NONE, the whole SDK block is skipped, including the score upload and
            // the enter-scene report.
            if (AppStart.RunMode != AppRunMode.NONE)
            {
                // Only this one SDK channel also receives SDKUploadScore, with the player's level
                // passed as a string.
                if (Main.MySDKManager.SDKType == Assets.Plugins.SDKManager.SDKChannelConstants.SDK_360)
                {
                    Main.MySDKManager.SDKUploadScore("0", MeVo.instance.Level.ToString());
                }
                // Builds the role snapshot as a LitJson object keyed by field name, and assigns
                // each value before serializing.
                LitJson.JsonData jsonData = new LitJson.JsonData();
                jsonData["roleName"] = MeVo.instance.Name;
                jsonData["level"] = MeVo.instance.Level;
                jsonData["roleId"] = MeVo.instance.Id.ToString();
                // The casts fix the JSON numeric kind for each field (long or int), while the role
                // id is sent as text through ToString.
                jsonData["diamond"] = (long)MeVo.instance.diamond;
                jsonData["vipLevel"] = (int)MeVo.instance.vip;
                jsonData["serverId"] = (long)MeVo.instance.serverId;
                // The login and server values come from LoginMode rather than MeVo, so both server
                // ids end up in the payload.
                jsonData["loginServerId"] = Singleton<LoginMode>.Instance.serverId;
                jsonData["serverName"] = Singleton<LoginMode>.Instance.serverName;
                jsonData["gold"] = (long)MeVo.instance.gold;
                jsonData["guildName"] = MeVo.instance.guildName;
                jsonData["binduserNoticeUrl"] = "http://gateway.example/api/bind_user.php";
                // JsonMapper.ToJson turns the assembled object into one string, which is the only
                // argument SDKEnterScene receives.
                Main.MySDKManager.SDKEnterScene(LitJson.JsonMapper.ToJson(jsonData));
            }
            // Runs on every call, whether or not the SDK branch above ran.
            AppNet.main.DoCommitTecentMidInfo();
        }
    }
}
namespace com.game
{
    /// <summary>
    /// Map layer for the running game. Static Instance is used both by outside callers and by its
    /// own methods. hitCallback handles taps on displays, and Update handles walking onto transfer
    /// points.
    /// </summary>
    public class AppMap : GameMap
    {
        /// <summary>
        /// Parameterless callback, run right after a copy-map transfer requests a scene change.
        /// </summary>
        public delegate void MapPointHitCallback();      
        public static AppMap Instance = new AppMap();
        public int CurCopyGroupId;
        /// <summary>
        /// Overwritten on every HitCopyMapPoint call, including with null, which is what Update and
        /// hitCallback pass.
        /// </summary>
        private MapPointHitCallback mapPointHitCallBack;
        /// <summary>
        /// Config of the transfer point the player currently stands on. Update sets it and clears
        /// it when the player is off every point or on a type that triggers nothing.
        /// </summary>
        private SysTransPosVo currHitTransferPosVO;      
        /// <summary>
        /// Latch that stays true after a transfer point fires, so Update does not fire the same
        /// point again on each frame while the player stands on it.
        /// </summary>
        private bool hitMapPoint;        
        /// <summary>
        /// Stores the callback before openCopyPoint so that it is run right after the scene change
        /// request. Always returns true, and Update stores that result in the latch.
        /// </summary>
        public bool HitCopyMapPoint(MapTransferVo transferVo, MapPointHitCallback callBack = null)
        {
            this.mapPointHitCallBack = callBack;   
            this.openCopyPoint(transferVo);
            return true;
        }
        /// <summary>
        /// Delegates to CopyControl.RunEndOpenCopy with a null argument; the constant true becomes
        /// the latch value in Update.
        /// </summary>
        public bool HitCopyPoint()
        {
            Singleton<CopyControl>.Instance.RunEndOpenCopy(null);
            return true;
        }
        /// <summary>
        /// Forwards the point's sub_type to the star maze portal request and returns true for the
        /// latch.
        /// </summary>
        public bool HitStarMazePoint(int subType)
        {
            Singleton<StarMazeControl>.Instance.ReqStarMazeEnterPortal(subType);
            return true;
        }
        /// <summary>
        /// On a cross-map route from AutoRoad, the transfer changes scene. Otherwise the wild boss
        /// view opens for this transfer's id, unless it is already open. Both paths return true.
        /// </summary>
        public bool HitWildBossPoint(MapTransferVo transferVo)
        {
            if (AutoRoad.intance.IsCrossMap())
            {
                Singleton<MapControl>.Instance.changeSceneByTransPoint(transferVo);
            }
            else if (!Singleton<com.game.module.WildBoss.WildBossView>.Instance.IsOpened)
            {
                Singleton<com.game.module.WildBoss.WildBossView>.Instance.OpenView(transferVo.id);
            }
            return true;
        }
        /// <summary>
        /// Dispatches a tapped display by its Type; types not listed in the switch do nothing.
        /// </summary>
        public override void hitCallback(BaseDisplay display)
        {
            switch (display.Type)
            {
                case EnumDisplayType.MAP_POINT:
                    {
                        // The display Id is narrowed to int to find the transfer in the current
                        // map's data, then to uint to fetch its SysTransPosVo config. If either
                        // lookup fails, the tap is ignored.
                        MapTransferVo mapTransferVoById = base.mapParser.mapDataVo.getTransferVoById((int)display.GetVo().Id);
                        SysTransPosVo dataById = mapTransferVoById != null ? BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)mapTransferVoById.id) : null;
                        if (mapTransferVoById != null && dataById != null)
                        {
                            // Type 2 changes scene through the transfer. Every other type,
                            // including the 1, 3 and 4 that Update tells apart, goes through
                            // HitCopyPoint here.
                            if (dataById.type == 2)
                            {
                                this.HitCopyMapPoint(mapTransferVoById, null);
                            }
                            else
                            {
                                this.HitCopyPoint();
                            }
                        }
                        break;
                    }
                case EnumDisplayType.NPC:
                    {          
                        ulong id = display.GetVo().Id;     
                        // Turns the NPC toward the player only when the NPC's controller is an
                        // ActionControler and the player object exists; otherwise the rotation is
                        // skipped.
                        com.u3d.bases.display.controler.ActionControler component = display.Controller as com.u3d.bases.display.controler.ActionControler;
                        if (component != null && Instance.me != null && Instance.me.GoBase != null)
                        {
                            component.SmoothAngleChange(Instance.me.GoBase.transform.position);
                        }
                        // The id is compared as text against the shop constant. The shop NPC opens
                        // the shop view, id 20000 opens nothing, and any other id opens the
                        // dialog.
                        if (id.ToString() == com.game.consts.StoreShopConst.NPC_SHOP_NPC_ID)
                        {
                            Singleton<com.game.module.Store.NPCShopView>.Instance.OpenView();
                        }
                        else if (id != 20000uL)
                        {
                            // The display id is narrowed to uint before it is stored as the
                            // current dialog NPC.
                            Singleton<com.game.module.NpcDialog.NpcDialogModel>.Instance.CurrentNpcId = (uint)display.GetVo().Id;
                            Singleton<com.game.module.NpcDialog.NpcDialogView>.Instance.OpenView();
                        }
                        break;
                    }
                case EnumDisplayType.NPC_LIVE:
                    {
                        // Unlike the NPC case, the dialog id comes from the NpcVo's NpcId rather
                        // than the display id, and there is no shop or skip check.
                        uint npcId = display.GetMeVoByType<NpcVo>().NpcId;     
                        com.u3d.bases.display.controler.ActionControler component = display.Controller as com.u3d.bases.display.controler.ActionControler;
                        if (component != null && Instance.me != null && Instance.me.GoBase != null)
                        {
                            component.SmoothAngleChange(Instance.me.GoBase.transform.position);
                        }
                        Singleton<com.game.module.NpcDialog.NpcDialogModel>.Instance.CurrentNpcId = npcId;
                        Singleton<com.game.module.NpcDialog.NpcDialogView>.Instance.OpenView();
                        break;
                    }
                case EnumDisplayType.PLAYER:
                    {
                        PlayerVo playerVo = display.GetVo() as PlayerVo;
                        // Only players other than yourself, and only on maps whose type is 1, open
                        // the info view. On other map types, tapping a player does nothing.
                        if (playerVo.Id != MeVo.instance.Id && mapParser.MapVo.type == 1)
                        {
                            Singleton<Com.Game.Module.Role.SeeOtherInfoAlert>.Instance.OpenView(playerVo); 
                        }
                        break;
                    }
                case EnumDisplayType.GATHER_POINT:
                    {
                        // Convert.ToUInt32 throws an OverflowException for ids above
                        // uint.MaxValue, whereas plain casts would wrap silently.
                        uint diggerId = Convert.ToUInt32(display.GetVo().Id);
                        Singleton<Assets.Scripts.com.game.module.Wabao.DiggerModle>.Instance.Request67_3(diggerId);
                        break;
                    }
            }
        }
        /// <summary>
        /// Requests the scene change first and then runs the stored callback.
        /// </summary>
        private void openCopyPoint(MapTransferVo transferVo)
        {
            Singleton<MapControl>.Instance.changeSceneByTransPoint(transferVo);
            // The callback is not cleared after running; it stays until the next HitCopyMapPoint
            // call replaces it.
            if (this.mapPointHitCallBack != null)
            {
                this.mapPointHitCallBack();
            }
        }
        /// <summary>
        /// True only while UICamera.hoveredObject refers to a live object; Unity's object-to-bool
        /// check is false for both null and destroyed objects.
        /// </summary>
        public override bool monseClickEnable()
        {
            if (UICamera.hoveredObject)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns null when the player's controller is not a MeControler, because the as cast
        /// yields null in that case.
        /// </summary>
        public com.u3d.bases.display.controler.MeControler MeControler()
        {
            com.u3d.bases.display.controler.MeControler controler = this.me.Controller as com.u3d.bases.display.controler.MeControler;
            return controler;
        }
        /// <summary>
        /// Returns the first transfer in the current map, in array order, that lies within reach of
        /// pos; it returns null when there are no transfers or none is close enough.
        /// </summary>
        public MapTransferVo CheckTransformPos(Vector3 pos)
        {
            MapTransferVo[] transfers = AppMap.Instance.mapParser.mapDataVo.transfers;
            if (transfers != null && transfers.Length > 0)
            {
                foreach (MapTransferVo var in transfers)
                {
                    SysTransPosVo dataById = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)var.id);
                    // The reach is 1 unit, or 1.8 for points whose config type is 1. For example,
                    // with pos at (10,0,10) and a point at (11,0,11), the distance is about 1.41,
                    // so it matches only if the point is type 1.
                    float num = 1f;
                    if (dataById != null && dataById.type == 1)
                    {
                        num = 1.8f;
                    }
                    // The target has Y set to 0, so a non-zero pos.y adds to the measured
                    // distance.
                    if (Vector3.Distance(pos, new Vector3((float)var.x, 0f, (float)var.z)) <= num)
                    {
                        return var;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Same search, but against a map chosen by mapId and using each transfer's tx and ty as X
        /// and Z, with a fixed reach of 1.8.
        /// </summary>
        public MapTransferVo CheckTransformPos(Vector3 pos, uint mapId)
        {
            // Loads the map data through MapParser instead of reading the current map, so
            // positions can be checked for a map that is not loaded.
            MapTransferVo[] transfers = MapParser.GetMapDataVo(mapId, 1u).transfers;
            if (transfers != null && transfers.Length > 0)
            {
                foreach (MapTransferVo var in transfers)
                {
                    SysTransPosVo dataById = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)var.id);
                    if (Vector3.Distance(pos, new Vector3((float)var.tx, 0f, (float)var.ty)) <= 1.8f)
                    {
                        return var;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Finds a transfer in the current map that leads to mapId, with the first match in array
        /// order winning. A direct tar_Map match returns the stored transfer; a transfer whose
        /// tar_Map is 0 lists its destinations in the config's towards array instead.
        /// </summary>
        public MapTransferVo GetMapPointByMapid(uint mapId)
        {
            MapTransferVo[] transfers = AppMap.Instance.mapParser.mapDataVo.transfers;
            if (transfers != null && transfers.Length > 0)
            {
                foreach (MapTransferVo var in transfers)
                {
                    if (var.tar_Map == (long)mapId)
                    {

                        return var;
                    }
                    // Example: with transfers [tar_Map 0 and towards {5,7}, tar_Map 7], a search
                    // for 7 returns a copy built from the first entry, because it is checked
                    // first.
                    if (var.tar_Map == 0)
                    {
                        SysTransPosVo dataById = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)var.id);
                        // This reads dataById.towards without a null check, so it relies on every
                        // tar_Map 0 transfer having a config entry.
                        for (int i = 0; i < dataById.towards.Length; i++)
                        {
                            if (dataById.towards[i] == (long)mapId)
                            {
                                   
                                // Builds a new object instead of changing the shared map data,
                                // copying the id and x/z and setting tar_Map to the requested map;
                                // all other fields keep whatever the constructor sets.
                                return new MapTransferVo
                                {
                                    id = var.id,
                                    tar_Map = (int)mapId,
                                    x = var.x,
                                    z = var.z
                                };
                            }
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Reports whether pos is within 1 unit of the map parser's transPointVo, measured to (x,
        /// 0, z).
        /// </summary>
        public bool InCopyTransPos(Vector3 pos)
        {
            // When no transfer point is set, the answer is false rather than an exception.
            MapTransferVo transPointVo = AppMap.Instance.mapParser.transPointVo;
            if (transPointVo == null)
            {
                return false;
            }
            if (Vector3.Distance(pos, new Vector3((float)transPointVo.x, 0f, (float)transPointVo.z)) <= 1f)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Exposes the latch, so outside code can reset it to false to let the point under the
        /// player fire again.
        /// </summary>
        public bool HitMapPoint
        {
            get
            {
                return this.hitMapPoint;
            }
            set
            {
                this.hitMapPoint = value;
            }
        }
        /// <summary>
        /// Polls once per call for the transfer point under the player and fires it through the Hit
        /// methods. Nothing happens during a scene change or when the player or its controller is
        /// missing.
        /// </summary>
        public void Update()
        {
            if (!Singleton<MapMode>.Instance.IsChangingScene && Instance.me != null && null != Instance.me.Controller)
            {
                // Example: stepping onto a type 2 point fires HitCopyMapPoint on the first frame
                // and sets the latch, later frames on that point skip the call, and stepping off
                // clears the latch.
                MapTransferVo mapTransferVo = AppMap.Instance.CheckTransformPos(Instance.me.Controller.transform.position);
                if (mapTransferVo != null)
                {
                    SysTransPosVo dataById = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)mapTransferVo.id);
                    // When the config lookup fails, the latch and the recorded point are left as
                    // they were.
                    if (dataById != null)
                    {
                        this.currHitTransferPosVO = dataById;
                        // The branches test types 3, 2, 1 and 4 in that order; each one fires only
                        // while the latch is false and stores the Hit method's true result.
                        if (dataById.type == 3)
                        {
                            if (!this.hitMapPoint)
                            {
                                this.hitMapPoint = AppMap.Instance.HitWildBossPoint(mapTransferVo);
                            }
                        }
                        else if (dataById.type == 2)
                        {
                            if (!this.hitMapPoint)
                            {
                                this.hitMapPoint = AppMap.Instance.HitCopyMapPoint(mapTransferVo, null);
                            }
                        }
                        else if (Singleton<CopyMode>.Instance.IsRunOpenCopy && dataById.type == 1)
                        {
                            // Type 1 fires only while CopyMode.IsRunOpenCopy is set. When it is
                            // not set, the point drops to the final else branch and clears the
                            // latch instead.
                            if (!this.hitMapPoint)
                            {
                                this.hitMapPoint = AppMap.Instance.HitCopyPoint();
                            }
                        }
                        else if (dataById.type == 4)
                        {
                            if (!this.hitMapPoint)
                            {
                                this.hitMapPoint = AppMap.Instance.HitStarMazePoint(dataById.sub_type);
                            }
                        }
                        else
                        {
                            // Any other type, or type 1 outside an open copy, clears the state on
                            // every frame, so nothing stays latched.
                            this.hitMapPoint = false;
                            this.currHitTransferPosVO = null;
                        }
                    }
                }
                else
                {
                    // Standing on no point re-arms the latch, so the next point the player reaches
                    // can fire.
                    this.currHitTransferPosVO = null;
                    this.hitMapPoint = false;
                }
            }
        }
    }
}
namespace com.game
{
    /// <summary>
    /// Static holder for the connection settings (ip, port, bitLen), the game socket, and the Main
    /// instance that InitAfterIntoScene calls into.
    /// </summary>
    public class AppNet
    {
        public static string ip;
        public static int port;
        public static int bitLen;
        public static Main main;
        public static com.net.interfaces.ISocket gameNet;
        /// <summary>
        /// Starts at 99.
        /// </summary>
        public static int uniq = 99;
    }
}
