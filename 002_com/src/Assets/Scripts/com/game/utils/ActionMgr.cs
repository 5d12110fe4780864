/**
 * @function：角色动作播放管理器
 * @funciton_对方拿到这个类，可调用播放动作、查看是否有动作、获取动作时间长度等方法
 * */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

/// <summary>
/// Plays a character's body clips and keeps optional wing and mount Animations in step with them.
/// Event and redirect data live in the static roleList filled by initActData. InitAnimation must
/// bind this instance to one entry before Start, SetState or any play call, because SetState and
/// PlayAnimation read aRole without checking it. Each clip change updates State through
/// CurClipName.
/// </summary>
[RequireComponent(typeof(ActionEventController))]
public class ActionMgr : MonoBehaviour
{
    public const string DATA_URL = "Data/ActionData.assetbundle";
    /// <summary>
    /// The requested state. CheckState_ compares against this value, while State follows the clip
    /// that actually started, so the two differ after a redirect or when an unmapped clip plays.
    /// </summary>
    private int _tempState;//临时状态值
    public int isRAction = 0;//是否附带动作播放，0没有（正常动作）  1  _r    5_r5
    public Animation WingAnimation;//翅膀动作
    public Animation MountAnimation;//坐骑动作
    public int MountType = 0;//坐骑类型（目前有两种坐骑）
    public int _state; //状态值，动画播放，会自动改变
    public string _curClipName;
	private ARole aRole;

    private ActionEventController acEventController;

    /// <summary>
    /// Until Start runs, SetState only records its argument in _notStartState and PlayAnimation
    /// returns at once.
    /// </summary>
    private bool isStart;
    private int _notStartState;

	void Start()
	{
        acEventController = GetComponent<ActionEventController>();

        isStart = true;
		if(aRole != null)
        {
            // Only idle or run is replayed: a queued value of 0 gives idle, and any other value,
            // even an attack state, gives run. Nothing plays if InitAnimation has not set aRole.
            if(_notStartState == 0)
            {
                SetImmediately("idel");
            }
            else
            {
                SetImmediately("run");
            }
        }
        _notStartState = 0;
	}
	
	public string CurClipName
	{
		get {return _curClipName; }
		// Each clip change also sets State: a name in ClipState gives its mapped value, e.g.
		// "ride_run1" gives RUN, and any other name falls back to _tempState.
		private set 
		{ 
			_curClipName = value;
			if(!string.IsNullOrEmpty(_curClipName) && ClipState.ContainsKey(_curClipName))
				State = ClipState[_curClipName];
			else
				State = _tempState;
		}
	}

    public int State
    {
        get
        {
            return _state;
        }
        private set
        {
            _state = value;
        }
    }

    public int TempState
    {
        get
        {
            return _tempState;
        }
    }


    //解析动作数据
    private static  Dictionary<string, string> ReplaceClip = new Dictionary<string, string>{
        {"float","hit"},
        {"float2","hit2"},
    };
    /// <summary>
    /// Parses the binary action table with proto_util into the static roleList shared by every
    /// ActionMgr. It reads, in order, a ushort-counted list of function names, then a
    /// ushort-counted list of roles. Each role has an asset name and ushort-counted states. Each
    /// state has a name, ushort-counted events (int time, int function index, int and string
    /// parameters, a bool and an optional check), then ushort-counted checks (ubyte compare type,
    /// int value, target clip). A duplicate role or state name makes Dictionary.Add throw.
    /// </summary>
    public static void initActData(byte[] data)
    {
        MemoryStream stream = new MemoryStream();
        stream.Write(data, 0, data.Length);
        stream.Position = 0;

        ActionDataVo vo = new ActionDataVo();
        vo.functionList = new List<string>();
        vo.roleList = new Dictionary<string, ARoleVo>();

        UInt16 count = proto_util.readUShort(stream);
        for (int i = 0; i < count; i++)
        {
            String functionName = proto_util.readString(stream);
            vo.functionList.Add(functionName);
        }
        count = proto_util.readUShort(stream);
        for (int i = 0; i < count; i++)
        {
            ARoleVo role = new ARoleVo();
            role.Astates = new Dictionary<string, AStateVo>();
            role.assetName = proto_util.readString(stream);

            vo.roleList.Add(role.assetName, role);

            UInt16 statecount = proto_util.readUShort(stream);
            for (int j = 0; j < statecount; j++)
            {
                AStateVo stateVo = new AStateVo();
                stateVo.AEvents = new List<AEventVo>();
                stateVo.AEventChanges = new List<AEventStateCheckVo>();

                stateVo.name = proto_util.readString(stream);
                role.Astates.Add(stateVo.name, stateVo);

                UInt16 ecount = proto_util.readUShort(stream);
                for (int k = 0; k < ecount; k++)
                {
                    AEventVo eventVo = new AEventVo();
                    stateVo.AEvents.Add(eventVo);

                    // The stored int is scaled by 0.001 and truncated to a byte, then divided by
                    // 100 further down to give a fraction of clip length. For example, 50000
                    // becomes 50, then 0.5, so the event fires halfway through the clip.
                    eventVo.time = (byte)((float)proto_util.readInt(stream) * 0.001f);
                    eventVo.functionIndex = proto_util.readInt(stream);
                    eventVo.intParameter = proto_util.readInt(stream);
                    eventVo.stringParameter = proto_util.readString(stream);
                    // Empty strings are kept as null, and that null is later copied into the
                    // AnimationEvent's stringParameter.
                    if (string.IsNullOrEmpty(eventVo.stringParameter))
                        eventVo.stringParameter = null;

                    // When the flag is set, this event becomes a state check at that time instead
                    // of a call to one of the listed functions.
                    bool havChange = proto_util.readBool(stream);
                    if (havChange)
                    {
                        eventVo.aEventChange = new AEventStateCheckVo();
                        eventVo.aEventChange.eqType = (EqualsType)proto_util.readUByte(stream);
                        eventVo.aEventChange.value = proto_util.readInt(stream);
                        eventVo.aEventChange.actionId = proto_util.readString(stream);
                    }
                }

                // These state-level checks are untimed: SetState and PlayAnimation try them in
                // list order, and the first that passes picks the clip.
                ecount = proto_util.readUShort(stream);
                for (int k = 0; k < ecount; k++)
                {
                    AEventStateCheckVo eventVo = new AEventStateCheckVo();
                    stateVo.AEventChanges.Add(eventVo);

                    eventVo.eqType = (EqualsType)proto_util.readUByte(stream);
                    eventVo.value = proto_util.readInt(stream);
                    eventVo.actionId = proto_util.readString(stream);
                }
            }
        }



        // The table is cleared only after the whole buffer has been read, so a read failure above
        // leaves the previous table in place.
        roleList.Clear();
        foreach (string id in vo.roleList.Keys)
        {
            ARoleVo arvo = vo.roleList[id];

            ARole arole = new ARole();
            arole.id = id;

            foreach (string actionId in arvo.Astates.Keys)
            {
                AState ast = new AState();

                AStateVo asvo = arvo.Astates[actionId];
                ast.name = asvo.name;

                foreach (AEventVo avo in asvo.AEvents)
                {
                    AEvent ae = new AEvent();

                    ae.time = (float)avo.time / 100;
                    // The fraction is capped at 1, so InitAnimation never places an event past the
                    // end of the clip.
                    if (ae.time > 1)
                        ae.time = 1;

                    ae.intParameter = avo.intParameter;
                    ae.stringParameter = avo.stringParameter;

                    if (avo.aEventChange != null)
                    {
                        // Packs the check as "Name,value,clip" using the enum's name, e.g.
                        // "Equals,1,run", which CheckStateString splits and parses back. The
                        // function index and string parameter read for such an event are dropped.
                        ae.stringParameter = avo.aEventChange.eqType + "," + avo.aEventChange.value + "," + avo.aEventChange.actionId;
                        ae.functionName = "CheckStateString";
                    }
                    else
                        ae.functionName = vo.functionList[avo.functionIndex];
                    ast.AEvents.Add(ae);
                }

                foreach (AEventStateCheckVo avo in asvo.AEventChanges)
                {
                    ast.AEventChanges.Add(avo);
                }


                arole.Astates.Add(actionId, ast);
            }

            roleList.Add(id, arole);
        }

    }
    private static Dictionary<string, ARole> roleList = new Dictionary<string, ARole>();

    //动作名,状态值
    private static Dictionary<string, int> ClipState = new Dictionary<string, int>{
        {ActionState.NAME_IDLE, ActionState.IDLE},
        {ActionState.NAME_RUN, ActionState.RUN},
        {ActionState.NAME_IDLECITY, ActionState.IDLE},
        {ActionState.NAME_RUNCITY, ActionState.RUN},
        {ActionState.NAME_RIDE_IDLE, ActionState.IDLE},
        {ActionState.NAME_RIDE_RUN, ActionState.RUN},
        {ActionState.NAME_RIDE_IDLE1, ActionState.IDLE},
        {ActionState.NAME_RIDE_RUN1, ActionState.RUN},
        {ActionState.NAME_ROLL, ActionState.ROLL},
        {ActionState.NAME_ATTACK1, ActionState.ATTACK1},
        {ActionState.NAME_ATTACK2, ActionState.ATTACK2},
        {ActionState.NAME_ATTACK3, ActionState.ATTACK3},
        {ActionState.NAME_ATTACK4, ActionState.ATTACK4},
        {ActionState.NAME_SKILL1, ActionState.SKILL1},
        {ActionState.NAME_SKILL2, ActionState.SKILL2},
        {ActionState.NAME_SKILL3, ActionState.SKILL3},
        {ActionState.NAME_SKILL4, ActionState.SKILL4},
        {ActionState.NAME_DEATH, ActionState.DEATH},
        {ActionState.NAME_HURT1, ActionState.HURT1},
        {ActionState.NAME_HURT2, ActionState.HURT2},
        {ActionState.NAME_HITFLY, ActionState.HITFLY},
        {ActionState.NAME_HURTDOWN, ActionState.HURTDOWN},
        {ActionState.NAME_STANDUP, ActionState.STANDUP},
        {ActionState.NAME_Win, ActionState.Win},
        {ActionState.NAME_FLOAT, ActionState.FLOAT},
        {ActionState.NAME_FLOAT2, ActionState.FLOAT2},
        {ActionState.NAME_BORN, ActionState.BORN},
        {ActionState.NAME_ARDER1, ActionState.ARDER1},
        {ActionState.NAME_WEDDING, ActionState.WEDDING},
    };


    /// <summary>
    /// Returns false and changes nothing when the id is unknown. Otherwise it resets to plain idle
    /// with no wing, mount or suffix and WingRole 1. It then attaches each state's timed events to
    /// every clip whose name, cut at "_r", matches a state, so "attack1_r5" receives the events of
    /// "attack1".
    /// </summary>
    public bool InitAnimation(string id)
    {
        if (!roleList.ContainsKey(id))
        {
            return false;
        }
        aRole = roleList[id];

        CurClipName = ActionState.NAME_IDLE;
        animation.Play(ActionState.NAME_IDLE);
        _tempState = ActionState.IDLE;
        isRAction = 0;

        WingAnimation = null;
        MountAnimation = null;
        MountType = 0;
        WingRole = 1;

        //注入事件到动作中
        foreach (AnimationState animationState in animation)
        {
            string clipName = animationState.name;
            if (clipName.IndexOf("_r") != -1)
            {
                clipName = clipName.Substring(0, clipName.IndexOf("_r"));
            }
            if (!aRole.Astates.ContainsKey(clipName))
            {
                continue;
            }

            AState state = aRole.Astates[clipName];
            if (state != null)
            {

                // clipHashList is static, so a clip asset shared by several characters receives
                // its events only once. Without this check, each InitAnimation would add another
                // copy of every event to that clip.
                if (clipHashList.Contains(animationState.clip.GetHashCode()))
                {
                    continue;
                }
                clipHashList.Add(animationState.clip.GetHashCode());

                foreach (AEvent ae in state.AEvents)
                {
                    AnimationEvent anievent = new AnimationEvent();
                    // The stored fraction times this clip's length: 0.5 on a 2-second clip fires
                    // at 1 second.
                    anievent.time = animationState.length * ae.time;
                    anievent.functionName = ae.functionName;
                    anievent.intParameter = ae.intParameter;
                    anievent.stringParameter = ae.stringParameter;
                    animationState.clip.AddEvent(anievent);
                }
            }
        }

        return true;
    }

    public static  List<int> clipHashList = new List<int>();

    //播放动作(传入的值必须是有效的，因为效率所以并没有做检查)
    private void PlayAnimation(string clipName)
    {
        // The clip's own checks run first, in order, against _tempState. The first that passes
        // replays with its target clip by recursion, unless the target is this same clip, which
        // ends the search and lets it play.
        if (!isStart)
            return;
        //这个动画是否需要检查属性
        if (aRole.Astates.ContainsKey(clipName))
        {
            AState state = aRole.Astates[clipName];
            foreach (AEventStateCheckVo event_ in state.AEventChanges)
            {
                if (CheckState_(event_))
                {
                    if (event_.actionId.Equals(clipName))
                        break;
                    PlayAnimation(event_.actionId);
                    return;
                }
            }
        }



        animation.Stop();
        if (WingAnimation != null)
        {
            // Reassigning clipName here means the body also plays idle instead of arder1 whenever
            // a wing or mount is present, and State then becomes IDLE.
            if (clipName == ActionState.NAME_ARDER1)
            {
                clipName = ActionState.NAME_IDLE;
            }
            // The wing gets the name before the mount substitution below, so while mounted it
            // still sees "run" rather than a ride name.
            WingPlay(clipName);
        }
        if (MountAnimation != null)
        {
            if (clipName == ActionState.NAME_ARDER1)
            {
                clipName = ActionState.NAME_IDLE;
            }
            // MountType 1 uses ride_idel and ride_run, and any other value uses the variants
            // ending in 1. Other clips, such as attack1, pass through unchanged. Once the name is
            // renamed, the city swap below no longer matches while mounted.
            if (MountType == 1)
            {
                if (clipName.Equals(ActionState.NAME_IDLE))
                {
                    clipName = ActionState.NAME_RIDE_IDLE;
                }
                else if (clipName.Equals(ActionState.NAME_RUN))
                {
                    clipName = ActionState.NAME_RIDE_RUN;
                }
            }
            else
            {
                if (clipName.Equals(ActionState.NAME_IDLE))
                {
                    clipName = ActionState.NAME_RIDE_IDLE1;
                }
                else if (clipName.Equals(ActionState.NAME_RUN))
                {
                    clipName = ActionState.NAME_RIDE_RUN1;
                }
            }
            MountPlay(clipName);
        }

        if (isCity)
        {
            if (clipName.Equals(ActionState.NAME_IDLE))
            {
                clipName = ActionState.NAME_IDLECITY;
            }
            else if (clipName.Equals(ActionState.NAME_RUN))
            {
                clipName = ActionState.NAME_RUNCITY;
            }
        }

        // For example, "attack1" plays as "attack1" with isRAction 0, "attack1_r" with 1 and
        // "attack1_r5" with 5. The suffixed clip must exist on the Animation.
        if (isRAction == 0)
        {
            animation.Play(clipName);
        }
        else if (isRAction == 1)
        {
            animation.Play(clipName + "_r");
        }
        else
        {
            animation.Play(clipName + "_r" + isRAction);
        }



        // The stored name carries the mount and city substitutions but no suffix, so the time and
        // length getters rebuild the suffix from isRAction.
        CurClipName = clipName;

    }

    /// <summary>
    /// The mount plays only "idel" or "run": every run variant maps to "run" and everything else,
    /// attacks included, to "idel". With no argument it follows CurClipName.
    /// </summary>
    public void MountPlay(string clipName = null)
    {
        if (MountAnimation == null)
        {
            return;
        }
        if (clipName == null)
        {
            clipName = CurClipName;
        }
        string playName = "idel";
        if (clipName == ActionState.NAME_RUN || clipName == ActionState.NAME_RIDE_RUN || clipName == ActionState.NAME_RIDE_RUN1
            || clipName == ActionState.NAME_RUNCITY)
        {
            playName = "run";
        }
        MountAnimation.Play(playName);

    }
    /// <summary>
    /// On death the wing stops and the owner's wing effect is hidden; any other clip shows it
    /// again, and the null chain skips this when no owner is attached. Clip names carry WingRole,
    /// so WingRole 1 plays "idel_01" or "run_01". Only run, run_city, ride_run and ride_run1 select
    /// the run clip.
    /// </summary>
    public void WingPlay(string clipName = null)
    {
        if (WingAnimation == null)
        {
            return;
        }
        if (clipName == null)
        {
            clipName = CurClipName;
        }
        if (clipName == ActionState.NAME_DEATH)
        {
            if (acEventController != null && acEventController.MeControler != null && acEventController.MeControler.Me != null)
                acEventController.MeControler.Me.IsShowWingEffect = false;
            WingAnimation.Stop();
            return;
        }
        else
        {
            if (acEventController != null && acEventController.MeControler != null && acEventController.MeControler.Me != null)
                acEventController.MeControler.Me.IsShowWingEffect = true;
        }
        string playName = "idel_0" + WingRole;
        if (clipName == ActionState.NAME_RUN || clipName == ActionState.NAME_RUNCITY || clipName == ActionState.NAME_RIDE_RUN
            || clipName == ActionState.NAME_RIDE_RUN1)
        {
            playName = "run_0" + WingRole;
        }
        WingAnimation.Play(playName);
    }
    public int WingRole = 1;

    /// <summary>
    /// Re-syncs the wing with CurClipName when the object is enabled again; WingPlay returns at
    /// once while WingAnimation is null.
    /// </summary>
    void OnEnable()
    {
        WingPlay();
    }

    //事件：判断状态播放动作
    private void CheckStateString(string st)
    {
        //string,value,anim
        string[] strs = st.Split(new char[] { ',' });

        // Called by name from the animation events that initActData builds for checks. A malformed
        // string makes Enum.Parse or int.Parse throw.
        AEventStateCheckVo vo = new AEventStateCheckVo();
        vo.eqType = (EqualsType)Enum.Parse(typeof(EqualsType), strs[0]);
        vo.value = int.Parse(strs[1]);
        vo.actionId = strs[2];
        if (CheckState_(vo))
        {
            PlayAnimation(vo.actionId);
        }
    }

    /// <summary>
    /// Compares the requested _tempState, not State, with the value: Less with value 3 passes for
    /// IDLE, RUN and ROLL (0 to 2). Any other compare type returns false.
    /// </summary>
    private bool CheckState_(AEventStateCheckVo ac)
    {
        switch (ac.eqType)
        {
            case EqualsType.Equals:
                {
                    if (_tempState == ac.value)
                        return true;
                    break;
                }
            case EqualsType.Less:
                {
                    if (_tempState < ac.value)
                        return true;
                    break;
                }
            case EqualsType.Greater:
                {
                    if (_tempState > ac.value)
                        return true;
                    break;
                }
            case EqualsType.NotEqual:
                {
                    if (_tempState != ac.value)
                        return true;
                    break;
                }
        }
        return false;
    }

    /// <summary>
    /// 设置状态
    /// </summary>
    /// <param name="state_"></param>
    /// <returns>TRUE:设置成功,FALSE设置失败</returns>
    public bool SetState(int state_)
    {
        // Before Start, the state is only queued for Start and reported as set.
        if(!isStart)
        {
            _notStartState = state_;
            return true;
        }
        // Asking again for the current requested state returns false and replays nothing, which is
        // why the Set methods below call PlayAnimation themselves.
        if (_tempState == state_)
        {
            return false;
        }

        if(aRole.Astates == null)
        {
            return false;
        }

        // An inactive object may still switch between RUN and IDLE; every other state is refused.
        if (!base.gameObject.activeSelf && state_ != ActionState.RUN && state_ != ActionState.IDLE)
        {
            return false;
        }

        // _tempState changes before the checks, so the current clip's checks see the new state and
        // the first that passes plays its target. A true result does not mean a clip changed.
        _tempState = state_;

        if (aRole.Astates.ContainsKey(CurClipName))
        {
            AState state = aRole.Astates[CurClipName];
            foreach (AEventStateCheckVo event_ in state.AEventChanges)
            {
                if (CheckState_(event_))
                {
                    PlayAnimation(event_.actionId);
                    return true;
                }
            }
        }

        return true;
    }



    /// <summary>
    /// Shared by speed and speedAll. speed applies only to the hit and hit2 clips, and speedAll to
    /// every clip. Both return early when the value equals the last one set through either, so
    /// speedAll with a value already set through speed changes nothing.
    /// </summary>
    private float _speed = 1;
    public float speed
    {
        get { return _speed; }
        set
        {
            if (_speed == value)
                return;
            _speed = value;
            foreach (AnimationState animationState in animation)
            {
                if (animationState.name == ActionState.NAME_HURT1 || animationState.name == ActionState.NAME_HURT2)
                {
                    animationState.speed = value;
                } 
            }
        }
    }

    public float speedAll
    {
        set
        {
            if (_speed == value)
                return;
            _speed = value;
            foreach (AnimationState animationState in animation)
            {
                animationState.speed = value;
            }
        }
    }

    /// <summary>
    /// Rebuilds the clip name from CurClipName and the current isRAction, so it reads whichever
    /// suffixed clip matches isRAction now. It returns 0 before any clip is set.
    /// </summary>
    public float CurrAnimationTime()
    {
        if (!string.IsNullOrEmpty(CurClipName))
        {
            if (isRAction == 0)
            {
                return animation[CurClipName].time;
            }
            else if (isRAction == 1)
            {
                return animation[CurClipName + "_r"].time;
            }
            else
            {
                return animation[CurClipName + "_r" + isRAction].time;
            }
        }
        return 0;
    }

    /// <summary>
    /// Measures the first ClipState name found for the state. Several names map to IDLE and RUN, so
    /// dictionary enumeration decides which clip is measured. It returns 1 when no name maps to the
    /// state, whereas the string overload returns 0 for a missing clip.
    /// </summary>
    public float getAnimationLength(int state)
    {
        foreach (string key in ClipState.Keys)
        {
            if (ClipState[key] == state)
            {
                return getAnimationLength(key);
            }
        }
        return 1f;
    }

    public bool HasAnimation(string clipName)
    {
        foreach (AnimationState animationState in animation)
        {
            if (animationState.name == clipName)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Only clips whose exact name is a ClipState key count, so a lone "attack1_r" does not satisfy
    /// ATTACK1.
    /// </summary>
    public bool HasAnimation(int state)
    {
        foreach (AnimationState animationState in animation)
        {
            if (ClipState.ContainsKey(animationState.name) && ClipState[animationState.name] == state)
                return true;
        }
        return false;
    }

    public float getAnimationLength(string ClipName)
    {
        if (!string.IsNullOrEmpty(ClipName))
        {
            AnimationState state = null;
            // A missing clip gives 0, because the Animation indexer returns null for an unknown
            // name.
            if (isRAction == 0)
            {
                state = animation[ClipName];
            }
            else if (isRAction == 1)
            {
                state = animation[ClipName + "_r"];
            }
            else
            {
                state = animation[ClipName + "_r" + isRAction];
            }
            if (state != null)
            {
                return state.length;
            }
        }
        return 0;
    }

    /// <summary>
    /// 当前动作的时长
    /// </summary>
    public float CurrAnimationLength()
    {
        if (!string.IsNullOrEmpty(CurClipName))
        {
            if (isRAction == 0)
            {
                return animation[CurClipName].length;
            }
            else if (isRAction == 1)
            {
                return animation[CurClipName + "_r"].length;
            }
            else
            {
                return animation[CurClipName + "_r" + isRAction].length;
            }
        }
        return 0;
    }

    public void SetCullingType(AnimationCullingType cullingType)
    {
        animation.cullingType = cullingType;
    }

    /// <summary>
    /// PlayAnimation runs even when SetState returns false, so float plays even when FLOAT is
    /// already the requested state, still subject to PlayAnimation's own redirect checks.
    /// </summary>
    public void SetFloatImmediately()
    {
        SetState(ActionState.FLOAT);
        PlayAnimation(ActionState.NAME_FLOAT);
    }

    public void SetHurtFlyImmediately()
    {
        SetState(ActionState.HITFLY);
        PlayAnimation(ActionState.NAME_HITFLY);
    }

    /// <summary>
    /// Names outside ClipState, such as "attack1_r", are ignored entirely.
    /// </summary>
    public void SetImmediately(string actionName)
    {
        if (!ClipState.ContainsKey(actionName))
            return;

        SetState(ClipState[actionName]);
        PlayAnimation(actionName);
    }

    private bool isCity;
    /// <summary>
    /// City variants are turned on only for roleType 100 on mapType 1 or 8. An idle character
    /// replays idle at once so the new variant shows, while a running one keeps its clip until the
    /// next play.
    /// </summary>
    public void CheckIsShowCityState(int roleType, int mapType)
    {
        if (roleType == 100)
        {
            if (mapType == 1
                || mapType == 8)
            {
                isCity = true;
            }
            else
            {
                isCity = false;
            }
        }
        else
        {
            isCity = false;
        }

        if (State == ActionState.IDLE)
        {
            PlayAnimation(ActionState.NAME_IDLE);
        }
    }

    /// <summary>
    /// Counts calls to PlayArder. The int overload of Random.Range excludes 15, so ARDER1 is
    /// requested after 10 to 14 calls.
    /// </summary>
    private int next_Arder = UnityEngine.Random.Range(10, 15);//播放爱心动作时间

    /// <summary>
    /// Returns without counting on maps where IsMarryMap is true. At zero the counter is redrawn
    /// and ARDER1 goes through SetState, so the current clip's checks decide what plays.
    /// </summary>
    private void PlayArder()
    {
        if (com.game.AppMap.Instance.mapParser.IsMarryMap)
            return;
        next_Arder--;
        if (next_Arder <= 0)
        {
            next_Arder = UnityEngine.Random.Range(10, 15);//播放爱心动作时间
            SetState(ActionState.ARDER1);
        }
    }
}

/// <summary>
/// 动作播放状态
/// </summary>
internal class ARole
{
    //状态名,状态
    public Dictionary<string,AState> Astates = new Dictionary<string,AState>();

    public string id { get; set; }
}

/// <summary>
/// AEvents become AnimationEvents on the clips in InitAnimation; AEventChanges are untimed checks
/// that SetState and PlayAnimation try in order.
/// </summary>
internal class AState
{
    public List<AEvent> AEvents = new List<AEvent>();
    public List<AEventStateCheckVo> AEventChanges = new List<AEventStateCheckVo>();
    public string name { get; set; }
}

/// <summary>
/// time is a fraction from 0 to 1 of the clip's length, and functionName is the method the
/// AnimationEvent calls by name.
/// </summary>
internal class AEvent
{
    public float time { get; set; }
    public string functionName { get; set; }
    public int intParameter { get; set; }
    public string stringParameter { get; set; }
}


/// <summary>
/// 人物状态
/// </summary>
public class ActionState
{
    /// <summary>
    /// The numeric order matters: CheckState_ applies Less and Greater to these values, so
    /// renumbering changes which checks pass.
    /// </summary>
    public const int IDLE = 0;
    public const int RUN = 1;
    public const int ROLL = 2;
    public const int ATTACK1 = 3;
    public const int ATTACK2 = 4;

    public const int ATTACK3 = 5;

    public const int ATTACK4 = 6;
    public const int SKILL1 = 7;
    public const int SKILL2 = 8;
    public const int SKILL3 = 9;
    public const int HURT1 = 10;
    public const int DEATH = 11;
    public const int HURT2 = 12;
    public const int HITFLY = 14;
    public const int HURTDOWN = 15;
    public const int STANDUP = 16;

    public const int SKILL4 = 17;
    public const int Win = 18;
    public const int FLOAT = 19;//飘动
    public const int BORN = 20;//出生动作
    public const int FLOAT2 = 21;

    public const int ARDER1 = 30;//爱心  
    public const int WEDDING = 38;// 婚宴用
    public const int FIGHT_RUN = 40;
    public const int SNEAKWALK = 41;
    public const int SHOW = 42;
	
	public const string NAME_IDLE = "idel";
	public const string NAME_RUN = "run";
	public const string NAME_IDLECITY = "idel_city";
	public const string NAME_RUNCITY = "run_city";
	public  const string NAME_ROLL = "roll";
    public const string NAME_ATTACK1 = "attack1";
	public const string NAME_ATTACK2 = "attack2";
	public const string NAME_ATTACK3 = "attack3";
	public const string NAME_ATTACK4 = "attack4";
	public const string NAME_SKILL1 = "skill1";
	public const string NAME_SKILL2 = "skill2";
	public const string NAME_SKILL3 = "skill3";
    public const string NAME_SKILL4 = "skill4";
    public const string NAME_DEATH = "die";
    public const string NAME_HURT1 = "hit";
    public const string NAME_HURT2 = "hit2";
    public const string NAME_HITFLY = "hitfly";
    public const string NAME_HURTDOWN = "hitdown";
    public const string NAME_STANDUP = "standup";
    public const string NAME_FLOAT = "float";//飘动
    public const string NAME_FLOAT2 = "float2";//飘动
    public const string NAME_Win = "victory";
    public const string NAME_BORN = "born";

    public const string NAME_ARDER1 = "arder1";
    public const string NAME_WEDDING = "wedding";
	
    public const string NAME_RIDE_IDLE = "ride_idel";//坐骑站立动作
    public const string NAME_RIDE_RUN = "ride_run";	//坐骑移动动作
    public const string NAME_RIDE_IDLE1 = "ride_idel1";//坐骑站立动作
    public const string NAME_RIDE_RUN1 = "ride_run1";	//坐骑移动动作

    public const int CreateRoleIdleOne = 110;

    public const int CreateRoleIdleTwo = 120;

    public const int CreateRoleIdleThree = 130;
}

namespace Assets.Scripts.com.game.utils
{
    public class AnimationReference : MonoBehaviour
    {
        public List<AnimationClip> AnimationClips;
    }
}
