/*
 * Runs the local hero each frame. Render reads chat history keys, desktop test keys and keyboard
 * or stick axes, and it updates the one foot arrow, which points at the nearest off-screen
 * must-kill monster or at GuidePos. Execute handles click-to-move and click-to-target through
 * AppMap's clicker, then sends the hero's scaled position to the server when it changes. Logic
 * loops the walk sound and refills mana every ten seconds. Roll turns a quick double-click or a
 * fast drag into skill 8, aimed by the pointer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.autoroad;
using com.game.manager;
using com.game.module.effect;
using com.game.module.map;
using com.game.module;
using com.game.module.fight.vo;
using com.game.module.main;
using com.game.sound;
using com.game.vo;
using com.game.data;
using com.game.module.hud;
using com.game.Public.Message;
using com.game.module.test;
using com.game.module.map;
using com.game.module.Guide;
using com.u3d.bases.display.character;
using com.u3d.bases.display.vo;
using com.u3d.bases.display.effect;

namespace com.u3d.bases.display.controler
{
    public class MeControler : PlayerControler
    {
        /// <summary>
        /// Viewport bounds: a monster whose viewport x or y falls outside 0..1 counts as
        /// off-screen.
        /// </summary>
        private const float CHECK_MON_OUTSCREEN_MIN = 0;
        private const float CHECK_MON_OUTSCREEN_MAX = 1;

        const string WALK_SOUND = "1000";

        /// <summary>
        /// Static, so every instance shares it; MoveForward reads it to keep walking past the
        /// target while a direction key is held.
        /// </summary>
        public static bool IsPressedMoveButton;
        /// <summary>
        /// Vector3.zero means there is no guide point, and CheckGuideArrow then hides the arrow.
        /// </summary>
        public Vector3 _guidePos = Vector3.zero;

        /// <summary>
        /// Distance to the nearest off-screen must-kill monster found in the last scan; it also
        /// divides 1.5 to place the arrow.
        /// </summary>
        float _minDistance = float.MaxValue;
        Vector3 orgRolePos;

        GameObject _guideEffectGameObject;

        GameObject _footArrowGameObject;
        /// <summary>
        /// Frame counter; CheckShowArrow rescans the monsters only when it reaches a multiple of
        /// 10.
        /// </summary>
        int _footArrowCheckCount;
        MonsterDisplay _outScreenMonster;
        /// <summary>
        /// True when the last scan found a qualifying monster already on screen, which hides the
        /// arrow.
        /// </summary>
        bool _hasMonster = false;

        Vector2 touchPosition;
        bool isMove;
        float time;
        Vector2 _lastTouchUpPosition;
        bool _isLastTouchUp;
        float _lastTouchUpTime;
        /// <summary>
        /// Double-click window, in seconds, between a quick release and the next press.
        /// </summary>
        float MAX_DOUBLE_CLICK_TIME = 0.8f;
        /// <summary>
        /// A press released within this many seconds is remembered as the first half of a
        /// double-click.
        /// </summary>
        float MAX_CLICK_TIME = 0.3f;
        /// <summary>
        /// In squared pixels: 10000 lets the second press land up to 100 pixels from the first
        /// release, and Roll's drag test uses twice this, about 141 pixels.
        /// </summary>
        float MAX_DOUBLE_CLICK_DISTANCE = 10000f;

        /// <summary>
        /// Last coordinates sent to the server; Execute sends again only when either truncated
        /// value changes.
        /// </summary>
        ushort sendx;
        ushort sendy;
        uint addMP;

        public Vector3 GuidePos
        {
            get { return _guidePos; }
            // A new point resets the scan counter and places or hides the arrow at once, without
            // waiting for the next Render.
            set
            {
                _guidePos = value;
                _footArrowCheckCount = 0;
                CheckGuideArrow();
            }
        }

        public MeControler()
        {

        }

        public void OnDestroy()
        {
            // The arrow is instantiated without a parent, so it does not go away with the hero and
            // has to be destroyed here.
            if (_footArrowGameObject != null)
            {
                Destroy(_footArrowGameObject);
            }
        }

        protected override void Render()
        {
            // Base rendering always runs first; the returns below skip only this class's input and
            // arrow work.
            base.Render();
            if (MapMode.InStory)
            {
                // Cleared so that MoveForward does not treat a stale key press as held while a
                // story plays.
                IsPressedMoveButton = false;
                return;
            }
            if (MeVo.instance.IsCharm())
                return;

            // Foot arrows and trap slowdown are skipped on maps of type 1.
            if(AppMap.Instance.mapParser.MapVo.type != 1)
            {
                CheckShowArrow();
                CheckReduceSpeed();
            }

            // While chat is open, no keyboard or axis input reaches the hero.
            if (Singleton<Com.Game.Module.Chat.ChatView>.Instance.IsOpened == false)
            {
                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    Singleton<Com.Game.Module.Chat.ChatMode>.Instance.DataUpdate(Singleton<Com.Game.Module.Chat.ChatMode>.Instance.UPDATE_UPARROW);
                }

                if (Input.GetKeyDown(KeyCode.DownArrow))
                {
                    Singleton<Com.Game.Module.Chat.ChatMode>.Instance.DataUpdate(Singleton<Com.Game.Module.Chat.ChatMode>.Instance.UPDATE_DOWNARROW);
                }

                // Checked after the chat keys, so arrow-key chat history still works while map
                // input is disabled.
                if (MapMode.DisableInput)
                {
                    IsPressedMoveButton = false;
                    return;
                }

                if (Application.platform == RuntimePlatform.WindowsEditor ||
                    Application.platform == RuntimePlatform.WindowsPlayer ||
                    Application.platform == RuntimePlatform.OSXEditor ||
                    Application.platform == RuntimePlatform.WindowsWebPlayer)
                {
                    // On these desktop platforms a missing AiController also stops the axis
                    // movement below.
                    if (AiController == null) return;

                    // 测试骑坐骑
                    if (Input.GetKeyDown(KeyCode.M))
                    {
                        // Toggles between no mount (0) and mount 10001.
                        if (MeVo.instance.MountId > 0)
                            AppMap.Instance.me.ChangeMount(0);
                        else
                            AppMap.Instance.me.ChangeMount(10001);
                    }

                    // 测试普通攻击
                    if (Input.GetKeyDown(KeyCode.J))
                    {
                        AiController.SetAi(false);
                        ActionVo action = new ActionVo();
                        action.ActionType = "attack";
                        AttackController.AddAttackList(action);
                    }

                    // 测试技能攻击
                    if (Input.GetKeyDown(KeyCode.K))
                    {
                        AiController.SetAi(false);
                        SkillController.RequestUseSkill(4);
                    }

                    if (Input.GetKeyDown(KeyCode.U))
                    {
                        AiController.SetAi(false);
                        SkillController.RequestUseSkill(5);
                    }

                    if (Input.GetKeyDown(KeyCode.I))
                    {
                        AiController.SetAi(false);
                        SkillController.RequestUseSkill(6);
                    }

                    if (Input.GetKeyDown(KeyCode.O))
                    {
                        AiController.SetAi(false);
                        SkillController.RequestUseSkill(7);
                    }

                    if (Input.GetKeyDown(KeyCode.Space))
                    {
                        AiController.SetAi(false);
                        SkillController.RequestUseSkill(8);
                    }
                }

                // 方向控制  
                float dx = Input.GetAxis("Horizontal");
                float dy = Input.GetAxis("Vertical");
                // Any non-zero value on either axis counts as input and turns AI off.
                if (dx > 0 || dy > 0 || dx < 0 || dy < 0)
                {
                    AiController.SetAi(false);
                    // Normalizing gives diagonals the same length as single axes; for example,
                    // (1,1) becomes about (0.71,0.71) before the angle is taken.
                    Vector2 direction = new Vector2(dx, dy).normalized;
                    if (direction.x == 0 && direction.y == 0) return;
                    float moveAngle = Directions.GetAngleByVector2(direction);
                    if (!MapMode.InStory)
                        MoveByAngle(moveAngle);
                    IsPressedMoveButton = true;
                }
                else
                {
                    // StopWalk runs only on the first frame after release, not on every idle
                    // frame, so movement started by a click or a path keeps going.
                    if (IsPressedMoveButton)
                        StopWalk(true);
                    IsPressedMoveButton = false;
                }
            }
        }

        /// <summary>
        /// Each frame, asks every trap whether it slows the hero. The first trap that does shows
        /// the hit effect and returns before the reset; otherwise MoveSpeedRadio goes back to 1.
        /// </summary>
        private void CheckReduceSpeed()
        {
            List<com.u3d.bases.display.character.TrapDisplay> trapList = AppMap.Instance.trapList;
            foreach (com.u3d.bases.display.character.TrapDisplay trap in trapList)
            {
                if (trap.trapController != null && trap.trapController.CheckAndReduceSpeed())
                {
                    Me.StartShowModelBeAttackedEffect();
                    return;
                }
            }
            MoveSpeedRadio = 1;
        }

        /// <summary>
        /// On first-guide maps the guide arrow takes over. Elsewhere, every 10th frame it rescans,
        /// counting only visible, living must-kill monsters that have a controller. Finding one on
        /// screen stops the scan and hides the arrow; otherwise the nearest off-screen one is kept.
        /// Between scans the arrow follows the cached monster.
        /// </summary>
        private void CheckShowArrow()
        {
            if (Camera.main != null)
            {
                if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
                {
                    CheckGuideArrow();
                    return;
                }

                ++_footArrowCheckCount;
                if (_footArrowCheckCount % 10 == 0)
                {
                    _hasMonster = false;
                    _outScreenMonster = null;
                    _minDistance = float.MaxValue;
                    IList<MonsterDisplay> monsterArr = AppMap.Instance.monsterList;
                    foreach (MonsterDisplay monster in monsterArr)
                    {
                        if (monster.Controller == null) continue;
                        if (monster.isTransparent)
                            continue;
                        if (monster.GetMeVoByType<BaseRoleVo>().CurHp == 0)
                            continue;
                        if (!monster.MonsterVo.must_kill) continue;

                        Vector3 monsterScreenPosition = Camera.main.WorldToViewportPoint(monster.Controller.transform.position);
                        if (monsterScreenPosition.x < CHECK_MON_OUTSCREEN_MIN || monsterScreenPosition.x > CHECK_MON_OUTSCREEN_MAX ||
                            monsterScreenPosition.y < CHECK_MON_OUTSCREEN_MIN || monsterScreenPosition.y > CHECK_MON_OUTSCREEN_MAX)
                        {
                            float distance = Vector3.Distance(transform.position, monster.Controller.transform.position);
                            if (distance < _minDistance)
                            {
                                _minDistance = distance;
                                _outScreenMonster = monster;
                            }
                        }
                        else
                        {
                            _hasMonster = true;
                            break;
                        }
                    }
                    _footArrowCheckCount = 0;
                }
                // Hidden when nothing qualifies, when the cached monster has lost its controller,
                // or when a target is already visible.
                if (_outScreenMonster == null || _outScreenMonster.Controller == null || _hasMonster)
                {
                    if (_footArrowGameObject != null && _footArrowGameObject.activeSelf)
                    {
                        _footArrowGameObject.SetActive(false);
                    }
                }
                else
                {
                    if (_footArrowGameObject == null)
                    {
                        _footArrowGameObject = Instantiate(CommonModelAssetManager.Instance.GetFootArrowGameObject()) as GameObject;
                    }
                    else if (!_footArrowGameObject.activeSelf)
                    {
                        _footArrowGameObject.SetActive(true);
                    }
                    // Places the arrow 1.5 units from the hero toward the monster: at distance 10,
                    // t is 0.15. Lerp clamps t to 1, so under 1.5 units the arrow sits on the
                    // monster.
                    Vector3 pos = Vector3.Lerp(transform.position, _outScreenMonster.Controller.transform.position, 1.5f / _minDistance);
                    _footArrowGameObject.transform.position = pos;
                    _footArrowGameObject.transform.LookAt(_outScreenMonster.Controller.transform.position);
                }
            }
        }

        /// <summary>
        /// Shows the shared arrow 60% of the way from the hero to _guidePos, facing it; for
        /// example, a hero at (0,0,0) and a guide at (10,0,0) put it at (6,0,0).
        /// </summary>
        private void CheckGuideArrow()
        {
            if (_guidePos != Vector3.zero)
            {
                if (_footArrowGameObject == null)
                {
                    _footArrowGameObject = Instantiate(CommonModelAssetManager.Instance.GetFootArrowGameObject()) as GameObject;
                }
                else if (!_footArrowGameObject.activeSelf)
                {
                    _footArrowGameObject.SetActive(true);
                }
                Vector3 pos = Vector3.Lerp(transform.position, _guidePos, 0.6f);
                _footArrowGameObject.transform.position = pos;
                _footArrowGameObject.transform.LookAt(_guidePos);
            }
            else if (_footArrowGameObject != null && _footArrowGameObject.activeSelf)
            {
                _footArrowGameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Turns pointer gestures into skill 8, aimed through SkillController.moveAngle. A second
        /// press within 0.8 s and 100 pixels of a quick release aims from the hero's screen
        /// position to the pointer. A drag of over about 141 pixels within 0.2 s of the press aims
        /// along the drag.
        /// </summary>
        void Roll()
        {
            if (MapMode.InStory || MapMode.DisableInput || UICamera.isOverUI || (GetMeVo().IsNoMove()))
            {
                return;
            }
            if (Input.GetMouseButtonDown(0))              // 按下  
            {
                isMove = true;                       // 开始移动  
                touchPosition = Input.mousePosition;
                time = Time.time;                     // 时间  
                if (_isLastTouchUp)   //是否有上次抬起保存  
                {
                    // A stale saved release is dropped; isMove and touchPosition are already set,
                    // so this press can still become a drag.
                    if (Time.time - _lastTouchUpTime > MAX_DOUBLE_CLICK_TIME)   //判断点击抬起时间是否超过指定时间  
                    {
                        _isLastTouchUp = false;
                        return;
                    }

                    float distance = (touchPosition - _lastTouchUpPosition).sqrMagnitude;
                    if (distance >= MAX_DOUBLE_CLICK_DISTANCE)   //判断点击抬起两次X坐标位置  
                    {
                        _isLastTouchUp = false;
                        return;
                    }

                    // Clearing isMove stops the same press from also firing the drag dodge.
                    isMove = false;

                    // The hero's screen position comes from MapControl's camera, so the angle is
                    // measured in screen pixels.
                    Vector2 characterPos = (Vector2)Singleton<MapControl>.Instance.MyCamera.MainCamera.WorldToScreenPoint(gameObject.transform.position);   //角色屏幕坐标  
                    Vector2 mousePos = touchPosition - characterPos;  //鼠标与角色屏幕坐标差  
                    float moveAngle = Directions.GetAngleByVector2(mousePos);                           // 由坐标差算移动方向  
                    SkillController.moveAngle = moveAngle;                                              //技能旋转角度  

                    SkillController.RequestUseSkill(8); //发送技能摇锄  
                    return;
                }
            }
            else
            {
                if (isMove)                              // 移动  
                {
                    if (Input.GetMouseButton(0))      //按下鼠标按钮  
                    {
                        Vector2 touchPosX = Input.mousePosition;
                        Vector2 pos = touchPosX - touchPosition;
                        // A sqrMagnitude over 20000 means more than about 141 pixels of drag, and
                        // it has to happen within 0.2 s of the press.
                        if (pos.sqrMagnitude > (MAX_DOUBLE_CLICK_DISTANCE * 2) && (Time.time - time) < 0.2f)
                        {
                            isMove = false;   // 移动结束  
                            float moveAngle = Directions.GetAngleByVector2(pos);  // 由坐标差算移动方向  
                            SkillController.moveAngle = moveAngle;  //技能选择角度  
                            SkillController.RequestUseSkill(8); //发送技能摇锄  
                            return;
                        }
                    }
                }
            }
            // Only quick clicks, under 0.3 s, are saved as the first half of a double-click.
            if (Input.GetMouseButtonUp(0) && (Time.time - time < MAX_CLICK_TIME))   //判断点击抬起时间  
            {

                _lastTouchUpPosition = Input.mousePosition;

                _isLastTouchUp = true;             //进行上次抬起保存  
                _lastTouchUpTime = Time.time;
            }
        }

        protected override void Execute()
        {
            MouseClick();
            CheckHit();
            base.Execute();
            if (AppMap.Instance.mapParser.NeedSyn)
            {
                // World x and z are scaled by 1.6070609 and truncated, the same scale
                // DoClickGroundMove uses for its tile check; for example, x = 10 gives 16.
                ushort x = (ushort)    ((transform.position.x * 1.6070609f));
                ushort y = (ushort)    ((transform.position.z * 1.6070609f));
                // Sends only when the truncated point changes, so standing still or a step within
                // one unit sends nothing.
                if(sendx != x || sendy != y)
                {
                    Singleton<MapMode>.Instance.SendRolePoint(x,y);
                    sendx = x;
                    sendy = y;
                }
            }
        }

        /// <summary>
        /// Acts on a left-button release that is not over NGUI UI. Objects whose name contains '_'
        /// are looked up as displays. Players, monsters and ModeDisplay go straight to the
        /// clicker's hit callback, NPCs get an auto-route, and the hero itself is ignored. Anything
        /// else, or a name with no display, becomes a ground move.
        /// </summary>
        private void MouseClick()
        {
            if (UICamera.isOverUI) return;
            if (!(AppMap.Instance.monseClickEnable())
                    && Input.GetMouseButtonUp(0))
            {
                if (MapMode.InStory) return;
                if (Camera.main == null) return;
                RaycastHit hitInfo;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hitInfo))
                {
                    GameObject clickObj = hitInfo.transform.gameObject;
                    if (clickObj.name.IndexOf("_", StringComparison.Ordinal) != -1)
                    {
                        BaseDisplay baseObj = AppMap.Instance.GetDisplay(clickObj.name);
                        if(baseObj == null)
                        {
                            DoClickGroundMove();
                            return;
                        }
                        if (baseObj is MeDisplay)
                        {
                            return;
                        }
                        if (baseObj is PlayerDisplay || baseObj is ModeDisplay || baseObj is MonsterDisplay)
                        {
                            AppMap.Instance.clicker.Call(baseObj);
                            return;
                        }
                        if (baseObj is NpcDisplay)
                        {
                            AutoRoad.intance.moveTo(baseObj);
                        }
                        else
                        {
                            DoClickGroundMove();
                        }
                    }
                    else
                    {
                        // Clicking a plain object drops any saved target, so CheckHit will not
                        // fire on it later.
                        AppMap.Instance.clicker.SaveClicker(null);
                        DoClickGroundMove();
                    }
                }
                else
                {
                    // A click that hits nothing closes the role menu before moving.
                    Singleton<MainView>.Instance.CloseRoleMenu();
                    DoClickGroundMove();
                }
            }
        }

        /// <summary>
        /// Time of the last auto-route prompt; a second ground click within 0.8 s of it takes the
        /// move branch instead.
        /// </summary>
        private float _lastClickGroundTime;
        private void DoClickGroundMove()
        {
            if (Singleton<MapMode>.Instance.IsChangingScene) return;
            // mousePosition has z 0, so this is a point at the camera; the next line follows
            // FarLayer1's forward direction from it down to the y = 0 plane.
            Vector3 rolePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            rolePos = CalPlaneLineIntersectPoint(Vector3.up, Vector3.zero, AppMap.Instance.mapParser.FarLayer1.forward, rolePos);
            int x = (int)(rolePos.x * 1.6070609f);
            int y = (int)(rolePos.z * 1.6070609f);
            // Clicks on tiles that are not walkable are ignored.
            if (AppMap.Instance.mapParser.isCanMoveByTile(x, y))
            {
                // While auto-routing, the first click only shows a prompt and stamps the time; a
                // second click within 0.8 s moves to the point and clears isRoading.
                if (AutoRoad.intance.isRoading && Time.time - _lastClickGroundTime > 0.8f)
                {
                    MessageManager.Show("再次點擊取消自動尋路", MessageManager.ShowType.NORMAL);
                    _lastClickGroundTime = Time.time;
                }
                else
                {
                    // The target's y is flattened to 0.
                    AutoRoad.intance.moveTo(MeVo.instance.Controller, new Vector3(rolePos.x, 0, rolePos.z), null,false);
                    AutoRoad.intance.isRoading = false;
                }
            }
        }

        //求平面外一点在平面上的投影
        public Vector3 CalPlaneLineIntersectPoint(Vector3 planeVector, Vector3 planePoint, Vector3 lineVector, Vector3 linePoint)
        {
            // Intersects the line through linePoint along lineVector with the plane through
            // planePoint whose normal is planeVector, using t = ((planePoint − linePoint)·normal)
            // / (lineVector·normal).
            Vector3 vector;
            vector = new Vector3();
            float vp1, vp2, vp3, n1, n2, n3, v1, v2, v3, m1, m2, m3, t;
            vp1 = planeVector.x;
            vp2 = planeVector.y;
            vp3 = planeVector.z;
            n1 = planePoint.x;
            n2 = planePoint.y;
            n3 = planePoint.z;
            v1 = lineVector.x;
            v2 = lineVector.y;
            v3 = lineVector.z;
            m1 = linePoint.x;
            m2 = linePoint.y;
            m3 = linePoint.z;
            float vpt = v1 * vp1 + v2 * vp2 + v3 * vp3;
            // A line parallel to the plane has no intersection, and Vector3.zero is returned.
            if (vpt == 0)
            {
                vector = Vector3.zero;
            }
            else
            {
                // For example, with normal (0,1,0) through the origin, line point (2,5,3) and
                // direction (0,−1,1): t = −5 / −1 = 5, which gives (2,0,8).
                t = ((n1 - m1) * vp1 + (n2 - m2) * vp2 + (n3 - m3) * vp3) / vpt;
                vector.x = m1 + v1 * t;
                vector.y = m2 + v2 * t;
                vector.z = m3 + v3 * t;
            }
            return vector;
        }

        private void showCursor(Vector3 pos)
        {
            //特效
            Vector3 cursorPos = pos;
            // The effect is placed at the hero's height, with z forced to 0.
            cursorPos.y = transform.position.y;
            cursorPos.z = 0;
            com.game.module.effect.EffectMgr.Instance.CreateMainEffect("20002", cursorPos, false, null, true, 0f, 0f, null, false);
        }

        /// <summary>
        /// Fires the saved click once the hero is in range of the target: walking stops first, then
        /// the clicker calls the map's hit callback and disarms itself.
        /// </summary>
        void CheckHit()
        {
            if (!AppMap.Instance.clicker.IsHit()) return;
            StopWalk(true);
            AppMap.Instance.clicker.Call();
        }

        /// <summary>
        /// Sets Target half a unit short of (x, y) on each axis, on the hero's side; Target.y holds
        /// world z. For example, a hero at x 2 and x = 5 give Target.x 4.5, and an axis equal to
        /// the hero's is left unchanged.
        /// </summary>
        void ClickPoint(float x, float y)
        {
            Vector3 vector = this.transform.position;
            if (x > vector.x)
                Target.x = x - 0.5f;
            else if (x < vector.x)
                Target.x = x + 0.5f;
            if (y > vector.z)
                Target.y = y - 0.5f;
            else if (y < vector.z)
                Target.y = y + 0.5f;
        }

        protected override void MoveForward()
        {
            // Arrival means within 0.01 on both x and z; while the stick or a move key is held
            // outside a story, the hero keeps going past the target.
            if (Math.Abs(transform.position.x - Target.x) < 0.01f
                    && Math.Abs(transform.position.z - Target.y) < 0.01f
                    && ((!NGUIJoystick.IsPressed && !IsPressedMoveButton) || MapMode.InStory))
            {
                // Takes the next path step if there is one, and stops otherwise.
                if (!MoveFromPath(this))
                    StopWalk(true);
                return;
            }
            Forward();
        }

        /// <summary>
        /// Set when the sound starts, it stops the sound from being started again while the state
        /// stays 1, even if IsPlaying reports false. It is cleared only when the sound is found
        /// playing after the state leaves 1.
        /// </summary>
        bool isPlayingWalkSound = false;
        protected override void Logic()
        {
            if (ACTControler != null)
            {
                if (ACTControler.State == 1)
                {
                    if (!SoundMgr.Instance.IsPlaying(WALK_SOUND) && !isPlayingWalkSound)
                    {
                        SoundMgr.Instance.PlaySkillAudio(WALK_SOUND, 0, 0.7f, true);
                        isPlayingWalkSound = true;
                    }
                }
                else
                {
                    if (SoundMgr.Instance.IsPlaying(WALK_SOUND))
                    {
                        SoundMgr.Instance.Stop(WALK_SOUND, true);
                        isPlayingWalkSound = false;
                    }
                }
            }

            // Regeneration runs only below max, and AccuTime does not grow at full mana, so the
            // first tick after spending comes a full 10 s later.
            if (MePlayerVo.CurMp < MePlayerVo.Mp)
            {
                if (AccuTime >= 10)
                {
                    // 養寵獲得法力奖励
                    float addMPPercent = 0;
                    List<com.u3d.bases.display.character.PetDisplay> pets = this.GetMeByType<com.u3d.bases.display.character.MeDisplay>().PetList;
                    foreach (com.u3d.bases.display.character.PetDisplay pet in pets)
                        if (pet != null && pet.GetMeVoByType<TrumpVo>().addMasterMpRecover > 0)
                            addMPPercent += pet.GetMeVoByType<TrumpVo>().addMasterMpRecover;
                    if (topSkillController != null && topSkillController.actionDic.ContainsKey(36))
                        addMPPercent += topSkillController.actionDic[36].skillVO.spcArg[0] / 10000f;
                    // With no bonuses, (1 + 0 + 0.01) × 10 = 10.1, truncated to 10; a 0.2 bonus
                    // gives 12.1, so 12. The added 0.01 lifts sums that land just under a whole
                    // number, such as 11.9999, past it before truncation.
                    this.addMP = (uint)((1 + addMPPercent + 0.01f) * 10);

                    uint num = MePlayerVo.CurMp + this.addMP;
                    // Capped at max mana; for example, CurMp 95 of 100 with a gain of 10 becomes
                    // 100.
                    if (num > MePlayerVo.Mp)
                        num = MePlayerVo.Mp;

                    MePlayerVo.CurMp = num;
                    this.addMP = 0;
                    AccuTime = 0;
                }
                else
                {
                    AccuTime += Time.deltaTime;
                }
            }
        }
    }
}
