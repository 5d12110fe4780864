/*
 * Shows the duel dungeon overlay in one of two modes, chosen from the map parser. In self mode it
 * shows buttons that open the log, attack and refine views. In fight mode it shows both players'
 * level, name and head icon, plus a grid of companion creatures with HP bars. Each grid item is
 * named by its creature's Id, so later HP updates and clicks find the creature again by parsing
 * that name. Update drives ZiFuFightHelpClass every frame, and openResultView schedules leaving
 * the copy.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Copy;
using com.game;
using com.game.consts;
using com.game.manager;
using com.game.vo;
using com.game.module.test;
using com.game.module.map;

namespace Assets.Scripts.com.game.module.ZiFu
{
    class ZiFuCopyTipsView : BaseView<ZiFuCopyTipsView>, BattleViewNode
    {
        private GameObject selfUiGo;
        private GameObject fightUigo;

        private Button btnDefense;
        private Button btnAttack;
        private Button btnRefine; 
        private UILabel txtResult;


        private GameObject danluTopInfo;
        private GameObject bottomGo;
        private GameObject refineTipsGo;
        private GameObject defenseTipsGo;
        private UILabel txtTime;
        private UISlider slider;

        private UILabel txtLv1;
        private UILabel txtLv2;
        private UILabel txtName1;
        private UILabel txtName2;
        private UISprite headIcon1;
        private UISprite headIcon2;
        private UIGrid petGrid1;//自己的神兵
        private UIGrid petGrid2;//对方的神兵

        /// <summary>
        /// The templates are each grid's own first child "0". showPetList reuses it as the first
        /// item and clones it only when the list outgrows the existing children.
        /// </summary>
        private GameObject petGrid1ItemTemplate;
        private GameObject petGrid2ItemTemplate;
        private GameObject selectGo;
        private List<GameObject> petGoList1;
        private List<GameObject> petGoList2;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        protected override void Init()
        {
            petGoList1 = new List<GameObject>();
            petGoList2 = new List<GameObject>();

            selfUiGo = this.FindChild("self");
            fightUigo = this.FindChild("fight");
            bottomGo = this.FindChild("self/bottom");
            btnDefense = FindInChild<Button>("self/bottom/btn_defense");
            btnAttack = FindInChild<Button>("self/bottom/btn_attack");
            btnRefine = FindInChild<Button>("self/bottom/btn_refine");


            this.refineTipsGo = this.FindChild("self/bottom/btn_refine/tips");
            this.defenseTipsGo = this.FindChild("self/bottom/btn_defense/tips");

            danluTopInfo = FindChild("self/danluTopInfo");
            slider = FindInChild<UISlider>("self/danluTopInfo/slider");
            txtTime = FindInChild<UILabel>("self/danluTopInfo/num"); 

            btnDefense.onClick = onBtnDefenseClick;
            btnAttack.onClick = onBtnAttackClick;
            btnRefine.onClick = onBtnRefineClick;

            txtResult = FindInChild<UILabel>("fight/result");
            // The banner stays hidden until openResultView, and HandleAfterOpenView hides it again
            // on every open so an earlier fight's banner never shows.
            NGUITools.SetActive(txtResult, false);


            txtLv1 = FindInChild<UILabel>("fight/topLeft/role/lv");
            txtLv2 = FindInChild<UILabel>("fight/topRight/role/lv");
            txtName1 = FindInChild<UILabel>("fight/topLeft/role/name");
            txtName2 = FindInChild<UILabel>("fight/topRight/role/name");
            headIcon1 = FindInChild<UISprite>("fight/topLeft/role/icon_touxiang");
            headIcon2 = FindInChild<UISprite>("fight/topRight/role/icon_touxiang");
            // Both head icons share one atlas, so showFightInfo only has to set sprite names.
            headIcon2.atlas = headIcon1.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            petGrid1 = FindInChild<UIGrid>("fight/topLeft/pet");
            petGrid2 = FindInChild<UIGrid>("fight/topRight/pet");
            petGrid1ItemTemplate = FindChild("fight/topLeft/pet/0");
            petGrid2ItemTemplate = FindChild("fight/topRight/pet/0");
            selectGo = FindChild("fight/topLeft/select");
        }

        /// <summary>
        /// The fight map hides the self panel and fills both player headers. The self map shows the
        /// buttons and top info. On any other map neither panel is toggled.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (AppMap.Instance.mapParser.IsZiFuFight)
            {
                selfUiGo.SetActive(false);
                fightUigo.SetActive(true);
                NGUITools.SetActive(txtResult, false);
                showFightInfo();
            }
            else if (AppMap.Instance.mapParser.IsZiFuSelf)
            {
                selfUiGo.SetActive(true);
                fightUigo.SetActive(false);
                NGUITools.SetActive(txtResult, false);

                followTopInfoUi();
                updateTopInfo();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Resetting quitTime cancels a pending auto-exit, so closing early never quits the
            // copy later.
            quitTime = 0f;
            NGUITools.RemoveComponent<UIFollowTarget>(danluTopInfo);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ZiFuMode>.Instance.dataUpdated += DataUpdated;
            MeVo.instance.DataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<ZiFuMode>.Instance.dataUpdated -= DataUpdated;
            MeVo.instance.DataUpdated -= DataUpdated;
        }
        public override void DataUpdated(object sender, int code)
        {
            // Only the two ZiFuMode update codes refresh the top info, and only MeVo's creature HP
            // code refreshes the left grid. All other notifications are ignored.
            if (sender == Singleton<ZiFuMode>.Instance)
            {
                if (code == Singleton<ZiFuMode>.Instance.UPDATE_CODE_1
                    || code == Singleton<ZiFuMode>.Instance.UPDATE_CODE_2)
                {
                    updateTopInfo();
                }
            }
            else if (sender == MeVo.instance
                        && MeVo.DataMyPetHpUpdate == code)
            {
                UpdateMePetHP();
            }
        }

        private void showFightInfo()
        {
            PlayerVo enemyVo = Singleton<ZiFuMode>.Instance.enemyPlayerVo;

            txtLv1.text = MeVo.instance.Level.ToString();
            txtLv2.text = enemyVo.Level.ToString();

            txtName1.text = MeVo.instance.Name;
            txtName2.text = enemyVo.Name;

            headIcon1.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(MeVo.instance.job);
            headIcon2.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(enemyVo.job);

            // Only the player's own grid gets click handlers and the selection marker. The rival
            // grid only listens for HP changes.
            showPetList(MeVo.instance.lingBaoList, petGrid1, petGrid1ItemTemplate, true);
            showPetList(enemyVo.lingBaoList, petGrid2, petGrid2ItemTemplate);
        }

        private void showPetList(List<TrumpVo> petList, UIGrid grid, GameObject gridItemTemplate, bool isSelf = false)
        {
            if (isSelf)
            {
                petGoList1.Clear();
            }
            else
            {
                petGoList2.Clear();
            }
            int ii = 0;
            // Every existing child is hidden first, so items left over from a longer earlier list
            // stay hidden. For example, with five children and three creatures, children 3 and 4
            // remain inactive.
            for (ii = 0; ii < grid.transform.childCount; ii++)
            {
                grid.transform.GetChild(ii).gameObject.SetActive(false);
            }

            ii = 0;
            for (; ii < petList.Count; ii++)
            {
                TrumpVo _tempMagicData = petList[ii];
                GameObject _gameObject;
                // Child ii is reused when it exists. Otherwise the template is cloned under the
                // grid and given the template's scale.
                if (ii < grid.transform.childCount)
                {
                    _gameObject = grid.transform.GetChild(ii).gameObject;
                }
                else
                {
                    _gameObject = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
                    _gameObject.transform.localScale = gridItemTemplate.transform.localScale;
                }
                _gameObject.SetActive(true);

                // UpdateMePetHP, EnemyPetDataUpdate and onPetClick parse this name back with
                // uint.Parse to find the creature.
                _gameObject.name = _tempMagicData.Id.ToString();
                UISlider slider = _gameObject.FindInChild<UISlider>("sld_hp");

                Singleton<ItemManager>.Instance.InitItem(_gameObject.transform.FindChild("trump").gameObject, _tempMagicData.trumpId, ItemType.Trump);

                // Multiplying by 1.0f forces float division. For example, CurHp 30000 of Hp 60000
                // gives 0.5 rather than integer 0.
                slider.value = _tempMagicData.CurHp / (_tempMagicData.Hp * 1.0f);
                if (isSelf)
                {
                    _gameObject.GetComponent<Button>().onClick = onPetClick;
                    petGoList1.Add(_gameObject);
                }
                else
                {
                    // The rival's creature notifies this view directly rather than through MeVo,
                    // so its bar follows HP changes as they happen.
                    _tempMagicData.DataUpdatedHandler += EnemyPetDataUpdate;
                    petGoList2.Add(_gameObject);
                }
            }
            grid.Reposition();
        }

        /// <summary>
        /// Refreshes every own bar. If the creature the camera follows has dropped to zero HP, the
        /// camera passes to the first creature in lingBaoList order that still has HP. When none is
        /// left, the camera keeps its old target.
        /// </summary>
        public void UpdateMePetHP()
        {
            bool needChageCameraTarget = false;
            TrumpVo curTrumpVo;
            foreach (GameObject go in petGoList1)
            {
                curTrumpVo = MeVo.instance.GetLingBaoVO(uint.Parse(go.name));
                updateOneItemHp(go, curTrumpVo);
                if (curTrumpVo != null
                    && curTrumpVo.Id == ZiFuFightHelpClass.Instance.cameraFollowPetId
                    && curTrumpVo.CurHp <= 0)
                {
                    needChageCameraTarget = true;
                }
            }
            if (needChageCameraTarget)
            {
                foreach (TrumpVo vo in MeVo.instance.lingBaoList)
                {
                    if (vo.CurHp > 0)
                    {
                        // The grid item is found by the Id name given in showPetList. If it is
                        // missing, setCameraFollow does nothing.
                        setCameraFollow(TrumpVo.long2int(vo.Id),petGrid1.transform.FindChild(vo.Id.ToString()));
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Every code except the HP update is ignored, and on an HP update all rival bars are
        /// redrawn, not just the one that changed.
        /// </summary>
        private void EnemyPetDataUpdate(int code)
        {
            if (code == BaseRoleVo.DATA_HP_UPDATE)
            {
                foreach (GameObject go in petGoList2)
                {
                    updateOneItemHp(go, Singleton<ZiFuMode>.Instance.enemyPlayerVo.GetLingBaoVO(uint.Parse(go.name)));
                }
            }
        }

        private void onPetClick(GameObject go)
        {
            uint petId = uint.Parse(go.name);
            setCameraFollow(petId, go.transform);
        }

        /// <summary>
        /// A null parent skips both the camera change and the marker move, so the marker stays on
        /// the item the camera still follows.
        /// </summary>
        private void setCameraFollow(uint petId,Transform parent)
        {
            if (parent == null)
            {
                return;
            }

            ZiFuFightHelpClass.Instance.SetCameraFollowPet(petId);
            // The marker is reparented under the item and zeroed, so it sits on the item's origin
            // and moves with it when the grid repositions.
            selectGo.transform.parent = parent.transform;

            selectGo.transform.localPosition = Vector3.zero;
        }

        /// <summary>
        /// A null creature is skipped. At zero or less HP the icon comes from the grey atlas, and
        /// switching back to CommonIcon restores the colour if HP returns.
        /// </summary>
        private void updateOneItemHp(GameObject go,TrumpVo trumpVo)
        {
            if (trumpVo == null)
            {
                return;
            }
            UISlider slider = go.FindInChild<UISlider>("sld_hp");
            slider.value = trumpVo.CurHp / (trumpVo.Hp * 1.0f);
            UISprite icon = go.FindInChild<UISprite>("trump/icon");
            if (trumpVo.CurHp <= 0)
            {
                //灰色
                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon_Gray");
            }
            else
            {
                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            }
        }
        private void onBtnQuitClick(GameObject go)
        {
            Singleton<CopyMode>.Instance.ApplyQuitCopy();
        }
        private void onBtnDefenseClick(GameObject go)
        {
            Singleton<ZiFuLogView>.Instance.OpenView();
        }

        private void onBtnAttackClick(GameObject go)
        {
            Singleton<ZiFuAttackView>.Instance.OpenView();
        }

        private void onBtnRefineClick(GameObject go)
        {
            Singleton<ZiFuView>.Instance.OpenView();
        }

        public void followTopInfoUi()
        {
        }



        public void updateTopInfo()
        {
            // The null guard lets data events that arrive before the widgets are found return
            // quietly. Once past it, the top info panel is always hidden.
            if (danluTopInfo == null || txtTime == null)
            {
                return;
            }

            danluTopInfo.SetActive(false);
        }

        /// <summary>
        /// The text comes from LanguageManager and shrinks from triple size to normal over 0.2
        /// seconds. The exit is set three seconds ahead: shown at Time.time 120, it quits once
        /// Time.time passes 123.
        /// </summary>
        public void openResultView(bool win)
        {
            NGUITools.SetActive(txtResult, true);
            txtResult.text = win ? LanguageManager.GetWord("ZiFuCopyTipsView_200") : LanguageManager.GetWord("ZiFuCopyTipsView_300");
            txtResult.transform.localScale = new Vector3(3, 3, 3);
            TweenScale.Begin(txtResult.gameObject, 0.2f, Vector3.one);

            quitTime = Time.time + 3;
        }

        float quitTime = 0;
        public override void Update()
        {
            // Fight-result checks and camera following in ZiFuFightHelpClass run only while this
            // view is being updated.
            ZiFuFightHelpClass.Instance.Update();

            // A quitTime of zero means no exit is pending. It is cleared before quitting, so the
            // quit request is sent once.
            if (quitTime > 0)
            {
                if (Time.time > quitTime)
                {
                    quitTime = 0;
                    Singleton<CopyMode>.Instance.ApplyQuitCopy();
                    CloseView();
                }
            }

            if (Singleton<ZiFuMode>.Instance.ShowTips)
            {
                refineTipsGo.SetActive(true);
            }
            else
            {
                refineTipsGo.SetActive(false);
            }

            defenseTipsGo.SetActive( Singleton<ZiFuMode>.Instance.showDefenseTips);

        }

        /// <summary>
        /// On any duel dungeon map this opens the top view and this overlay and returns true.
        /// Otherwise it closes this view and returns false.
        /// </summary>
        public bool TryOpen(global::com.game.module.battle.BattleView battle)
        {
            if (AppMap.Instance.mapParser.IsZiFu)
            {
                battle.OpenTopView();
                OpenView();
                // On the self map the countdown is stopped and the time bar disabled. On the fight
                // map the time label and pause button are moved 115 units below their stored
                // positions.
                if (AppMap.Instance.mapParser.IsZiFuSelf)
                {
                    battle.StopLeftTime();
                    battle.timeBarView.setEnble(false);
                }
                else
                {
                    battle._topTimeLabel.transform.localPosition = new Vector3(battle.timePos.x, battle.timePos.y - 115, battle.timePos.z);
                    battle._btnStop.transform.localPosition = new Vector3(battle.zantingPos.x, battle.zantingPos.y - 115, battle.zantingPos.z);
                }
                battle.HalfEntrustBtn.SetActive(false);
                // The pause button shows on every duel map except the self map, and the joystick
                // area is hidden only on the fight map.
                battle._btnStop.gameObject.SetActive(!AppMap.Instance.mapParser.IsZiFuSelf);
                battle._joystickRangeObject.SetActive(!AppMap.Instance.mapParser.IsZiFuFight);
                return true;
            }
            else
            {
                CloseView();
                return false;
            }
        }
    }
}
