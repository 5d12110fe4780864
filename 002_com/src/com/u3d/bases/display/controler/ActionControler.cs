/*
 * Drives a display's per-frame movement and facing. MoveTo and the path methods set a ground-plane
 * Target and the RUN state. Move runs each frame and steps toward Target through Forward, taking
 * the next queued path point or stopping when the target is reached. Players turn at once, while
 * others turn by a fixed step per call until the destination angle is reached. For the local
 * player, MoveByAngle probes a point ahead and nearby tiles, and positions go to the server on
 * synced maps. Render updates transparency when the position changes and turns NPCs back to their
 * configured heading.
 */
using com.game.autoroad;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.vo;
using com.u3d.bases.controller;
using UnityEngine;
using PCustomDataType;
using com.game.module.map;
using com.game.module.test;
using Proto;
using com.game.module.marry;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Wabao;

namespace com.u3d.bases.display.controler
{
    /// <summary>
    /// 动作控制器
    /// </summary>
    public class ActionControler : BaseControler
    {
        /// <summary>
        /// Destination in the ground plane: x holds world x and y holds world z.
        /// </summary>
        protected Vector2 Target;
        /// <summary>
        /// Called once by StopWalk, then cleared; MoveTo and SetMovePath overwrite it without
        /// invoking the old one.
        /// </summary>
        private MoveEndCallback _moveEndCallback;
        /// <summary>
        /// Added to MountMoveSpeed in Forward to scale MoveSpeed; 1 with no mount means base speed.
        /// </summary>
        private float _moveSpeedRadio = 1f;

        private bool _isWalking;

        public ActionControler()
        {
            Target = new Vector3();
            // Forward divides this by 1000, so with ratio 1 and no mount it moves 3.888 units per
            // second at full speed.
            this.MoveSpeed = 3888;
        }

        /// <summary>
        /// Degrees turned per Move call by SmoothAngleChange; SmoothAngleChangeByAngle uses half of
        /// it.
        /// </summary>
        private static readonly float SmoothSpeed = 12f;

        public MoveEndCallback EndCallback
        {
            get
            {
                return _moveEndCallback;
            }
            set
            {
                _moveEndCallback = value;
            }
        }

        /// <summary>
        /// Zero makes MoveTo do nothing; ChangeSpeed sets it.
        /// </summary>
        public int MoveSpeed
        {
            get;
            set;
        }

        public float MoveSpeedRadio
        {
            get
            {
                return _moveSpeedRadio;
            }
            set
            {
                _moveSpeedRadio = value;
            }
        }

        /// <summary>
        /// Zero unless the map shows mounts and Me is set; Forward adds it to MoveSpeedRadio.
        /// </summary>
        public float MountMoveSpeed
        {
            get
            {
                if (AppMap.Instance.mapParser.IsShowMount)
                {
                    if (Me != null)
                    {
                        return this.Me.GetVo().MountSpeed;
                    }
                }
                return 0f;
            }
        }

        public bool IsWalking
        {
            set
            {
                this._isWalking = value;
            }
            get
            {
                return _isWalking;
            }
        }

        /// <summary>
        /// Set by SetAutoRunEndPosition and cleared by Move once the goal is within reach.
        /// </summary>
        private bool AutoRun;
        private Vector3 AutoRunEndPosition;
        /// <summary>
        /// Scratch values written by IsMoveTarget.
        /// </summary>
        private float Mex;
        private float Mey;
        /// <summary>
        /// Reused look-at point for MoveTo and PathMoveto, with y taken from the current height.
        /// </summary>
        private Vector3 cVector3;

        /// <summary>
        /// 设置自动寻路坐标
        /// </summary>
        public Vector3 SetAutoRunEndPosition(float x,float z)
        {
            // Only records the goal; Move acts on it in later frames while not walking and
            // movement is allowed. y is forced to 0, so Move's distance check also counts the
            // character's height.
            AutoRunEndPosition.x = x;
            AutoRunEndPosition.y = 0;
            AutoRunEndPosition.z = z;
            AutoRun = true;
            return AutoRunEndPosition;
        }
        /// <summary>
        /// 移动实现方法
        /// </summary>
        protected override void Move()
        {
            //旋转移动
            if (IsSmoothAngle)
            {
                // Turns one step per call from _nowAngle, the heading when the turn began. Once
                // the total turn reaches or passes _moveAngle in its direction, it snaps to
                // _destAngle. For example, turning from 0 to 30 with step 12 goes 12, 24, 36, then
                // snaps to 30.
                _currentMovedAngle += _currentSmoothSpeed;
                transform.rotation = Quaternion.AngleAxis(_nowAngle + _currentMovedAngle,Vector3.up);
                if ((_currentMovedAngle < 0 && _currentMovedAngle <= _moveAngle)
                    || (_currentMovedAngle > 0 && _currentMovedAngle >= _moveAngle))
                {
                    IsSmoothAngle = false;
                    transform.rotation = Quaternion.AngleAxis(_destAngle, Vector3.up);
                }
            }
            // While walking, step toward Target; if walking has stopped but the state is still
            // RUN, return to IDLE so the run animation ends.
            if (IsWalking && ACTControler != null)
            {
                MoveForward();
            }
            else if (ACTControler != null && ACTControler.State == ActionState.RUN)
            {
                ACTControler.SetState(ActionState.IDLE);
            }
            //自动寻路
            if (!IsWalking && AutoRun && isCanMove())
            {
                // Squared distance: under 0.1 ends auto-run, up to 10 (about 3.16 units) moves
                // straight with MoveTo, and anything farther goes through AutoRoad. The check
                // repeats each frame until it ends.
                float offset = (this.AutoRunEndPosition - this.transform.position).sqrMagnitude;
                if (offset < 0.1)
                {
                    AutoRun = false;
                }
                else if(offset <= 10)
                {
                    MoveTo(AutoRunEndPosition.x, AutoRunEndPosition.z, null, true);
                }else
                {
                    AutoRoad.intance.moveTo(this, AutoRunEndPosition);
                }
            }
            // A stored point near the local player sets ShowTips and goodsId. The return skips the
            // high check, so the low point wins when both match.
            if (Singleton<DiggerModle>.Instance.CurRunPathVo_low != null)
            {
                if (IsMoveTarget(Singleton<DiggerModle>.Instance.CurRunPathVo_low))
                {
                    
                    Singleton<DiggerModle>.Instance.ShowTips = true;
                    Singleton<DiggerModle>.Instance.goodsId = 610277;
                    return;
                }
                else
                {
                    Singleton<DiggerModle>.Instance.ShowTips = false;
                }
            }
            if (Singleton<DiggerModle>.Instance.CurRunPathVo_High != null)
            {
                if (IsMoveTarget(Singleton<DiggerModle>.Instance.CurRunPathVo_High))
                {
                        
                    Singleton<DiggerModle>.Instance.ShowTips = true;
                    Singleton<DiggerModle>.Instance.goodsId = 610278;
                    return;
                }
                else
                {
                    Singleton<DiggerModle>.Instance.ShowTips = false;
                }
            }
        }
        /// <summary>
        /// 向前走一步
        /// </summary>
        protected virtual void MoveForward()
        {
            // Forward moves first, and Target counts as reached only when x and z are both within
            // 0.01. Then the next queued point is taken, or walking stops and the end callback
            // runs when the queue is empty.
            this.Forward();
            if (System.Math.Abs(this.transform.position.x - this.Target.x) < 0.01f)
            {
                if (System.Math.Abs(this.transform.position.z - this.Target.y) < 0.01f)
                {
                    if (!this.MoveFromPath(this))
                    {
                        this.StopWalk();
                    }
                }
            }
        }
        /// <summary>
        /// RUN always allows the step. Otherwise only FIGHT_RUN does, and only for a player with
        /// job JOB_MOVE who is not floating.
        /// </summary>
        private bool isMoveOn()
        {
            if (ACTControler.State == ActionState.RUN)
            {
                return true;
            }
            MonsterVo vo = Me.GetMeVoByType<MonsterVo>();

            if (MoveController != null && MoveController.IsFloating)
            {
                return false;
            }
            if (ACTControler.State != ActionState.FIGHT_RUN)
                return false;
            PlayerVo pvo = Me.GetMeVoByType<PlayerVo>();
            if (pvo != null && pvo.job == ProtoCommon.JobID.JOB_MOVE)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// If the state does not allow moving, walking is cleared and the model stays where it is.
        /// </summary>
        protected void Forward()
        {
            //移动状态向前移动, 否则模型不动
            if (!isMoveOn())
            {
                this.IsWalking = false;
                return;
            }
            //转换为2D坐标，性能开销较小
            Vector2 vc = new Vector2(this.transform.position.x, this.transform.position.z);
            //获取移动方向和朝向向量的角度，计算移动速度

            float nAngle = Vector3.Angle(this.transform.forward, new Vector3(vc.x - this.Target.x, 0, vc.y - this.Target.y));
            // nAngle is the angle between the facing and the vector from Target to the position,
            // and speed is scaled by the absolute cosine, so facing straight toward or away gives
            // full speed. An exact zero cosine is replaced by 45 degrees so the character cannot
            // stall.
            if (System.Math.Cos(nAngle * System.Math.PI / 180) == 0)
            {
                nAngle = 45;
            }
            float moveSpeed = (float)System.Math.Abs(((this.MoveSpeedRadio + this.MountMoveSpeed) * this.MoveSpeed / 1000) * System.Math.Cos(nAngle * System.Math.PI / 180));
            // MoveTowards never overshoots, so the last step lands exactly on Target, which the
            // 0.01 check in MoveForward relies on. The height is set to 0.
            Vector2 Temp = Vector2.MoveTowards(vc, this.Target, Time.deltaTime * moveSpeed);
            Vector3 desVc = new Vector3(Temp.x, 0, Temp.y);
            this.transform.position = desVc;
        }
 
        /// <summary>
        /// Does nothing when MoveSpeed is 0. Other displays always turn toward the target, but the
        /// local player turns only when isLookAt is set. Any earlier end callback is replaced
        /// without being called.
        /// </summary>
        public override void MoveTo(float x, float y, MoveEndCallback callback = null, bool isLookAt = false)
        {
            if(MoveSpeed ==0)
            {
                return;
            }
            this.Target.x = x;
            this.Target.y = y;
            if (isLookAt || this.Me.GetVo().Id != MeVo.instance.Id)
            {
                cVector3.x = x;
                cVector3.z = y;
                cVector3.y = transform.position.y;
                SmoothAngleChange(cVector3);
            }

            EndCallback = callback;

            if (ACTControler != null)
            {
                ACTControler.SetState(ActionState.RUN);
            }
            this.IsWalking = true;
        }

        /// <summary>
        /// 平滑角度修改绑定玩家倍率
        /// </summary>
        public void SmoothAngleChangeByAngle(int angle)
        {
            // Normalises the current yaw to -180..180. Within one step it snaps; otherwise it
            // starts a half-speed turn in the shorter direction, with the difference wrapped into
            // -180..180. For example, going from 170 to -170 gives -340, which wraps to 20, so it
            // turns +6 per call.
            float tar = transform.rotation.eulerAngles.y;
            while (tar > 180f)
            {
                tar -= 360;
            }
            while (tar < -180)
            {
                tar += 360f;
            }
            float angn = angle;
            if (Mathf.Abs(angn - tar) < _currentSmoothSpeed)
            {
                transform.rotation = Quaternion.AngleAxis(angn, Vector3.up);
                IsSmoothAngle = false;
            }
            else
            {
                _destAngle = angn;
                _nowAngle = tar;
                IsSmoothAngle = true;
                _currentMovedAngle = 0;
                _moveAngle = angn - tar;
                if (_moveAngle < -180)
                {
                    _moveAngle = _moveAngle + 360f;
                }
                else if (_moveAngle > 180)
                {
                    _moveAngle = _moveAngle - 360f;
                }
                _currentSmoothSpeed = (_moveAngle > 0) ? SmoothSpeed / 2 : -SmoothSpeed / 2;
            }
        }
        public void SmoothAngleChange(Vector3 target)
        {
            // A target at the same spot gives no direction, so turning is cancelled.
            if ((target - this.transform.position).sqrMagnitude < 0.0001f)
            {
                IsSmoothAngle = false;
                return;
            }
            // Players face the target at once, and the resulting yaw is stored for skills.
            if (this.Me.GetVo() is PlayerVo)
            {
                this.transform.LookAt(target);
                SkillController.moveAngle = this.transform.rotation.eulerAngles.y;
                this.IsSmoothAngle = false;
                return;
            }
            float tar = transform.rotation.eulerAngles.y;
            while (tar > 180f)
            {
                tar -= 360;
            }
            while (tar < -180)
            {
                tar += 360f;
            }
            // Vector3.Angle is unsigned, so the sign of the cross product's y (the target's x
            // offset) sets the side, giving a signed yaw from world forward.
            float angn = Vector3.Angle(Vector3.forward, target - this.transform.position);
            Vector3 R = Vector3.Cross(Vector3.forward, target - this.transform.position);
            if (R.y <= 0)
            {
                angn = -angn;
            }
            if (Mathf.Abs(angn - tar) < _currentSmoothSpeed)
            {
                _destAngle = angn;
                transform.LookAt(target);
                IsSmoothAngle = false;
            }
            else
            {
                _destAngle = angn;
                _nowAngle = tar;
                IsSmoothAngle = true;
                _currentMovedAngle = 0;
                _moveAngle = angn - tar;
                if (_moveAngle < -180)
                {
                    _moveAngle = _moveAngle + 360;
                }
                else if (_moveAngle > 180)
                {
                    _moveAngle = _moveAngle - 360;
                }
                // Full step here, twice the rate of SmoothAngleChangeByAngle.
                _currentSmoothSpeed = (_moveAngle > 0) ? SmoothSpeed : -SmoothSpeed;
            }
        }

        /// <summary>
        /// 停止走路
        /// </summary>
        public void StopWalk(bool callEndBack = true)
        {
            // Monsters of configured type 6 keep their queued path, and every other display loses
            // it.
            IsWalking = false;
            if (isMoveOn())
            {
                ACTControler.SetState(ActionState.IDLE);
            }
            MonsterVo vo = Me.GetMeVoByType<MonsterVo>();
            if (vo == null || vo.MonsterVO.type != 6)
                paths.Clear();
            if (callEndBack)
            {
                // The callback is cleared before it runs, so a callback that starts a new move
                // keeps its own callback.
                MoveEndCallback cb = EndCallback;
                EndCallback = null;
                if (cb != null)
                    cb(this);
            }
            else
            {
                EndCallback = null;
            }

            // For the local player, the copy auto-run and auto-road flags are also reset.
            if (Me.GetVo().Id == MeVo.instance.Id)
            {
                Singleton<Com.Game.Module.Copy.CopyMode>.Instance.IsRunOpenCopy = false;
                AutoRoad.intance.isRoading = false;
            }

            // On synced maps the stop position is sent in hundredths, truncated; for example x =
            // 12.345 becomes 1234.
            if (AppMap.Instance.mapParser.NeedSyn)
            {
                if (Me.GetVo() == MeVo.instance)
                {
                    SendRoleMovePath((ushort)(this.transform.position.x * 100), (ushort)(this.transform.position.z * 100));
                }
                else if (Me.Type == (int)Proto.ProtoCommon.MonsterType.MT_Pet)
                {
                 PetAiController   ai = Me.Controller.AiController as PetAiController;
                 if (ai != null && ai.needSendPosition)
                 {
                     ai.SendPosition(this.transform.position.x, this.transform.position.z,false);
                 }
                }
            }
        }

        /// <summary>
        /// 改变人物移动速度
        /// </summary>
        public void ChangeSpeed(int speed)
        {
            MoveSpeed = speed;
        }
        public override void Dispose()
        {
            _moveEndCallback = null;
            base.Dispose();
        }

        #region 角色移动控制

        /// <summary>
        /// 当前平滑速度
        /// </summary>
        private float _currentSmoothSpeed = SmoothSpeed;

        /// <summary>
        /// 手柄摇动平滑开始
        /// </summary>
        private bool IsSmoothAngle;

        /// <summary>
        /// 角度偏差
        /// </summary>
        private float _moveAngle;

        /// <summary>
        /// 当前移动角度
        /// </summary>
        private float _currentMovedAngle;

        /// <summary>
        /// 初始角度
        /// </summary>
        private float _nowAngle;

        /// <summary>
        /// 最终角度
        /// </summary>
        private float _destAngle;

        /// <summary>
        /// Position at the last alpha check; Render calls CheackAlpha only after x or z moves away
        /// from it.
        /// </summary>
        private float nowx;
        private float nowz;

        private float curTime;

        /// <summary>
        /// Alpha is 0.3 on half-transparent map spots or when the local player's role is hidden,
        /// and 1 otherwise. The model is updated only when this differs from curAlpha.
        /// </summary>
        public void CheackAlpha()
        {
            nowx= transform.position.x;
            nowz = transform.position.z;
            float Alpha = 1.0f;
            if (AppMap.Instance.mapParser.isHalf_Transparent(nowx, nowz)
                || AppMap.Instance.me == Me && Me.GetMeVoByType<BaseRoleVo>() != null && Me.GetMeVoByType<BaseRoleVo>().isHide())
            {

                Alpha = 0.3f;
            }

            if (curAlpha != Alpha)
            {
                
                curAlpha = Alpha;
                ModelEffectManager.ChangeAlpha(this.gameObject, Alpha);
            }
                       
        }

        /// <summary>
        /// 渲染函数
        /// </summary>
        protected override void Render()
        {
            if (nowx != transform.position.x || nowz != transform.position.z)
            {
                CheackAlpha();

              
                
            }

            // NPCs at least 3 units from the local player turn back to their configured heading;
            // closer ones keep their current facing.
            if(Me.GetVo().Type==ProtoCommon.GameObjectType.G_Npc)
            {
                SysNpcVo vo = BaseDataMgr.instance.GetNpcVoById(Me.GetVo().Id);
                if(vo!=null)
                {
                    float dis = Vector3.Distance(transform.position, AppMap.Instance.me.GoBase.transform.position);

                    if (dis >= 3)
                    {
                        SmoothAngleChangeByAngle(vo.towards);
                     
                    }
                }
            }
        }

        /// <summary>
        /// Roles flagged as unable to move are refused first. IDLE, RUN and SNEAKWALK allow moving,
        /// and FIGHT_RUN allows it only for JOB_MOVE players; floating is not checked here.
        /// </summary>
        public bool isCanMove()
        {
            BaseRoleVo vo = Me.GetMeVoByType<BaseRoleVo>();
            if (vo != null)
            {
               
                if(vo.IsNoMove())
                {
                    return false;
                }
            }
                
            if (ACTControler.State == ActionState.IDLE
                || ACTControler.State == ActionState.RUN || ACTControler.State == ActionState.SNEAKWALK)
            {
                return true;
            }

            if (ACTControler.State != ActionState.FIGHT_RUN)
                return false;
            PlayerVo pvo = Me.GetMeVoByType<PlayerVo>();
            if (pvo != null && pvo.job == ProtoCommon.JobID.JOB_MOVE)
            {
                return true;
            }
            return false;
        }

        
        /// <summary>
        /// 通过角度进行移动
        /// </summary>
        /// <param name="angle"></param>
        /// <param name="isButtonPress"></param>
        public virtual void MoveByAngle(float angle, bool isButtonPress = false)
        {
            // Ignored while dismissMove is set. The angle is stored for skills even when moving is
            // not allowed.
            if (dismissMove)
                return;
            if(transform==null)
            {
                return;
            }

            SkillController.moveAngle = angle;
            if(isCanMove())
            {
                Singleton<com.game.module.main.MainView>.Instance.CloseRoleMenu();
                paths.Clear();
                // The rotation before turning is kept, so a refused move leaves the facing
                // unchanged.
                Quaternion rot = this.transform.rotation;

                Me.ChangeAngle(angle);
                // A button press tries only the point straight ahead, while other input also tries
                // neighbouring tiles.
                if (checkMove(angle,!isButtonPress) == false)
                {
                    transform.rotation = rot;
                }
                if (Me.GetVo().Id == MeVo.instance.Id)
                {
                    AutoRoad.intance.ClearRoadPath();
                }

                // Sends at most once every 0.25 seconds, and only when the point one step ahead is
                // walkable; SendRoleMovePath also skips repeating the last point sent.
                if (Me.GetVo().Id == MeVo.instance.Id && AppMap.Instance.mapParser.NeedSyn && Time.time - curTime > 0.25)
                {
                    sendAngle = angle;
                    curTime = Time.time;
                    Vector3 pos = transform.position + transform.forward*0.62225395f;
                    if (AppMap.Instance.mapParser.isCanMove(pos.x, pos.z))
                    {
                        SendRoleMovePath((ushort)(pos.x * 100), (ushort)(pos.z * 100));
                        
                    }
                        
                }
               
            }


        }

        private float sendAngle;

        /// <summary>
        /// get BaseRoleVo
        /// </summary>
        /// <returns></returns>
        public BaseRoleVo GetMeVo()
        {
            return Me.GetVo() as BaseRoleVo;
        }

        /// <summary>
        /// Returns null when the display's vo is not a T.
        /// </summary>
        public T GetMeVoByType<T>() where T : com.u3d.bases.display.vo.DisplayVo
        {
            return Me.GetVo() as T;
        }

        /// <summary>
        /// Converts a tile index to world space by multiplying by 0.62225395, then starts a MoveTo
        /// there.
        /// </summary>
        private bool checkMoveByTile(int x, int z)
        {
            if (AppMap.Instance.mapParser.isCanMoveByTile(x, z))
            {
                MoveTo(x * 0.62225395f, z * 0.62225395f);
                return true;
            }
            return false;
        }
        /// <summary>
        /// When set, MoveByAngle and SetMovePath ignore input.
        /// </summary>
        public bool dismissMove;
        /// <summary>
        /// First tries the point 0.62225395 ahead of the facing. If that fails and arround is set,
        /// it converts the position to tile indices (times 1.6070609) and tries the three tiles on
        /// the side the angle points to. -45..45 uses tz+1, 45..135 uses tx+1, near ±180 uses tz-1,
        /// and anything else uses tx-1. For example, angle 90 at tile (10,5) tries (11,4), (11,5)
        /// and (11,6), and takes the first walkable one.
        /// </summary>
        private bool checkMove(float angle, bool arround = true)
        {
            Vector3 v3 = transform.position + transform.forward * 0.62225395f;
            if (AppMap.Instance.mapParser.isCanMove(v3.x, v3.z))
            {
                MoveTo(v3.x, v3.z);
                return true;
            }
            if (arround == false)
                {
                    return false;
                }

            int tx = (int)(transform.position.x * 1.6070609f);
            int tz = (int)(transform.position.z * 1.6070609f);
            if (angle > -45 && angle <= 45)
            {
                for (int i = -1; i <= 1; i++)
                {
                    if (checkMoveByTile(tx + i, tz + 1))
                        return true;
                }
  
            }
            else
                if (angle > 45 && angle <= 135)
                {
                    for (int i = -1; i <= 1; i++)
                    {
                        if (checkMoveByTile(tx + 1, tz + i))
                            return true;
                    }

                }
                else
                    if ((angle > -225 && angle < -135) || (angle > 135 && angle < 225))
                    {
                        for (int i = -1; i <= 1; i++)
                        {
                            if (checkMoveByTile(tx + i, tz - 1))
                                return true;
                        }

                    }
                    else
                    {
                        for (int i = -1; i <= 1; i++)
                        {
                            if (checkMoveByTile(tx - 1, tz + i))
                                return true;
                        }
                    }
            return false;
        }
        #endregion
        #region 寻路相关
        /// <summary>
        /// Remaining waypoints in hundredths of a unit; SetMovePath and MoveFromPath take points
        /// from the front.
        /// </summary>
        private List<PPath> paths = new List<PPath>();
        /// <summary>
        /// Last position sent to the server, used to skip duplicate sends.
        /// </summary>
        private PPath curPath = new PPath();
     
        /// <summary>
        /// 发送坐标给服务器
        /// </summary>
        private void SendRoleMovePaths(List<PPath> list)
        {
            // Records the final point as the last sent position, so a later stop there is not sent
            // again. SetMovePath calls this only with a non-empty list.
            curPath.x = list[list.Count - 1].x;
            curPath.y = list[list.Count - 1].y;
            Singleton<MapMode>.Instance.SendRoleMovePath(list);
        }

        private void SendRoleMovePath(ushort x, ushort y)
        {
            // Nothing is sent during the marriage story. A repeat of the last point is skipped,
            // except (0,0), which is always sent.
            if (Singleton<MarryMode>.Instance.IsOnMarryStroy)
                return;
            if (curPath.x == x && curPath.y == y)
            {
                if (x != 0 || y != 0)
                    return;
            }

            curPath.x = x;
            curPath.y = y;
            Singleton<MapMode>.Instance.SendRoleMovePath(new PPath[] { curPath });
        }

        /// <summary>
        /// 地图移动路径
        /// </summary>
        /// <param name="paths"></param>
        public void SetMovePath(List<PPath> paths, MoveEndCallback endCallback = null)
        {
            // The queue is replaced by the given points. The first point starts the walk at once,
            // and MoveFromPath takes the rest as each is reached.
            if (dismissMove)
                return;
            this.paths.Clear();
            this.paths.AddRange(paths);
            EndCallback = endCallback;

            if (paths != null && paths.Count > 0)
            {
                //发送我方主角基站坐标点 
                if (AppMap.Instance.mapParser.NeedSyn)
                {
                    if (Me.GetVo() == MeVo.instance)
                    {
                        SendRoleMovePaths(paths);
                    }
                    else if (Me.Type == (int)Proto.ProtoCommon.MonsterType.MT_Pet)
                    {
                        PetAiController ai = Me.Controller.AiController as PetAiController;
                        if (ai != null && ai.needSendPosition)
                        {
                            ai.SendPosition((short)paths[paths.Count - 1].x / 100f, (short)paths[paths.Count - 1].y / 100f, false);
                        }
                    }
                }
                //路径集合的第一点为当前点， 出列该集合
                PPath curPath = this.paths[0];
                this.paths.RemoveAt(0);

                // Coordinates are read as short hundredths; for example 1250 becomes 12.5.
                PathMoveto((short)curPath.x / 100f, (short)curPath.y / 100f, true);
            }
        }

        /// <summary>
        /// Like MoveTo, but it keeps the current end callback and does not check MoveSpeed.
        /// </summary>
        private void PathMoveto(float x, float y, bool isLookAt, bool sendMessage = true)
        {
            this.Target.x = x;
            this.Target.y = y;
            if (isLookAt || this.Me.GetVo().Id != MeVo.instance.Id)
            {
                this.cVector3.x = x;
                this.cVector3.z = y;
                this.cVector3.y = this.transform.position.y;
                this.SmoothAngleChange(cVector3);
            }


            if (ACTControler != null)
            {
                ACTControler.SetState(ActionState.RUN);
            }
            this.IsWalking = true;
        }

        /// <summary>
        /// 移动到下一个坐标
        /// </summary>
        /// <param name="bc"></param>
        /// <returns></returns>
        protected bool MoveFromPath(BaseControler bc)
        {
            // Only this controller's own queue is advanced; another controller gets false.
            if (bc == this && paths != null && paths.Count > 0)
            {
                PPath curPath = paths[0];
                paths.RemoveAt(0);
                PathMoveto((short)curPath.x / 100f, (short)curPath.y / 100f, true, false);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 一个点返回一次
        /// </summary>
        /// <param name="curPathVo"></param>
        /// <returns></returns>
        protected bool IsMoveTarget(RunPathVo curPathVo)
        {
            // Always uses the local player's position, whichever controller calls it. On the
            // player's current map, the position is offset by 0.5 and scaled by 1.6070609 into the
            // path point's units, and it counts as a hit within 4 of those units.
            if (curPathVo.MapId == MeVo.instance.mapId && AppMap.Instance.me.Controller != null)
            {
                Mex = ((AppMap.Instance.me.Controller.transform.position.x + 0.5f) * 1.6070609f);
                Mey = ((AppMap.Instance.me.Controller.transform.position.z + 0.5f) * 1.6070609f);
                if (Vector3.Distance(new Vector3(curPathVo.x, 0, curPathVo.y), new Vector3(Mex, 0, Mey)) <= 4f)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }
        #endregion
    }
}
