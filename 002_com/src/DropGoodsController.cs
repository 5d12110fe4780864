/*
 * Handles one dropped item on the map, read from its object name. Potions are picked up when the
 * player stands close enough or auto mode is on. A potion refills HP or MP, shows a floating
 * number and plays a sound. Other drops (boxes) are also collected after two seconds. They pass
 * their screen position and contents to the battle mode for the reward animation. In every case
 * the display object is then disposed. The isGetBox flag makes sure each drop is picked up once.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.test;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using UnityEngine;
using System.Collections.Generic;
using com.game.module.map;
using Com.Game.Module.Buff;
using con = com.game.consts.ColorConst;
using com.game.Public.Hud;

public class DropGoodsController : MonoBehaviour
{
	/// <summary>
	/// Set by both pickup paths before any other work. Update and BePicked check it, so a second
	/// pickup in the same or a later frame does nothing.
	/// </summary>
	private bool isGetBox = false;
	private bool isMedicine = false;
	private bool isHPMedicine = false;
	private bool isMPMedicine = false;
    public BaseDisplay Me;
	private uint goodsValue;
	private int dropType;
	private uint dropNum;
	private float startTime;

    void Start()
    {
		//临时创建掉落物的id格式为（掉落类型-物品id-数量）
		string[] value = this.name.Split('-');
		// A name like "1-1001-3" gives drop type 1, item 1001 and count 3. A name with fewer than
		// three parts, or with parts that are not numbers, throws here.
		dropType = int.Parse(value[0]);
		goodsValue = uint.Parse(value[1]);
		dropNum = uint.Parse(value[2]);

		startTime = Time.time;            

        // Only type 1 (HP) and type 2 (MP) count as potions. Every other type goes down the box
        // path.
        switch (dropType)
        {
            case 1:
                isHPMedicine = true;
				isMPMedicine = false;
                isMedicine = true;
                break;
            case 2:
                isMPMedicine = true;
				isHPMedicine =false;
                isMedicine = true;
                break;
			default:
				isMedicine = false;
				isHPMedicine = false;
				isMPMedicine = false;
				break;
        }
    }

    //被玩家提取
    public void BePicked()
    {
		if (!isGetBox)
        {
			if (isMedicine)
            {
				pickUpMedicine();
            }
            else
            {
				pickUpBox();
            }
        }
    }

    //检测是否已捡走
    void Update()
    {		
		if (!isGetBox) {
			if (isMedicine) {
				// The medicine path is taken when picking is allowed and either auto mode is on or
				// the player is within range. Otherwise, when the map can move to the next phase,
				// the leftover potion is disposed without being picked up.
				if (Me.cannotPick == false && (BattleMode.Instance.IsAutoSystem || AppMap.Instance.me != null && AppMap.Instance.me.Controller != null && GetBox(AppMap.Instance.me.Controller.transform.position))) {
					pickUpMedicine ();
				} else if (com.game.module.map.MapMode.CanGoToNextPhase) {
					//用于处理副本删除无用目标问题
					Me.Dispose ();
				}
			} else {
				if (Me.cannotPick == false) {
					// A box is collected on any of these: two seconds have passed since Start,
					// auto mode is on, the player is in range, or the phase can advance. Setting
					// startTime to -1 turns off the timer condition.
					if ((startTime > 0 && (Time.time - startTime) > 2.0f) || BattleMode.Instance.IsAutoSystem || (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null && GetBox (AppMap.Instance.me.Controller.transform.position)) || com.game.module.map.MapMode.CanGoToNextPhase) {
						pickUpBox ();
						startTime = -1;
					}
				}
			}
		}
    }

	/// <summary>
	/// 持久化药水拾取
	/// </summary>
	private void pickUpMedicine()
	{
		isGetBox = true;
		ShowMasterAddAttr();
		Me.Dispose ();
		SoundMgr.Instance.PlayUIAudio("3024", 0f, false);
	}

	/// <summary>
	/// 箱子掉落物拾取
	/// </summary>
	private void pickUpBox()
	{
		isGetBox = true;
		OpenBoxCallBack ();
	}

	/// <summary>
	/// 掉落动画播放
	/// </summary>
    private void OpenBoxCallBack()
    {
        // Maps the drop's world position through the main camera to screen space, then into UI
        // camera world space. The fly-to-player reward starts from there.
        Vector3 pos = MapControl.Instance.MyCamera.MainCamera.WorldToScreenPoint(transform.position);		
        pos = MapControl.Instance.MyCamera.UiCamera.ScreenToWorldPoint(pos);

        BattleMode.Instance.GoodsPos = pos;
		// The reward list is always [item id, count].
		List<uint> list = new List<uint>();
		list.Add(goodsValue);
		list.Add(dropNum);
		BattleMode.Instance.GoodsList = list;

        Me.Dispose();

        // Types 700 and 698 each play their own pickup sound. Other box types play none.
        switch (dropType) {
            case 700:
                SoundMgr.Instance.PlayUIAudio("3023", 0f, false);
                break;
            case 698:
                SoundMgr.Instance.PlayUIAudio("3025", 0f, false);
                break;
            default:
                break;
        }
    }
    
    /// <summary>
    ///  拾取箱子判定.
    /// </summary>
    public bool GetBox(Vector3 pos)
    {
        // Uses a square 0.6 units wide on each side of the drop in the x-z plane; height is
        // ignored.
        if (Mathf.Abs(pos.x - transform.position.x) <= 0.6f)
        {
            if (Mathf.Abs(pos.z - transform.position.z) <= 0.6f)
            {
                return true;
            }
        }
        return false;
    }

	/// <summary>
	/// 通过血药水蓝药水增加属性
	/// </summary>
	private void ShowMasterAddAttr()
	{
		Vector3 go_world_pos = gameObject.transform.position;
	
		SysItemVo itemBaseVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsValue);

		// The item's value string gives a mode and an amount. In mode 2 the amount is in
		// ten-thousandths of the maximum. For example, max HP 5000 with amount 1500 gives
		// ceil(5000 × 0.15) = 750.
		int[] allvalue = StringUtils.GetStringToInt (itemBaseVo.value);
		int value0 = allvalue [0];
		uint value1 = (uint)allvalue [1];

		string message = string.Empty;
		//桃子
		if (isHPMedicine == true) {
			if(value0 == 2)
			{
				//相对值计算
				value1 = (uint)Mathf.CeilToInt(MeVo.instance.Hp * (value1/10000f));
			}

			// Healing is capped at the maximum. When the sum reaches or passes it, current HP is
			// set to the maximum instead.
			if(MeVo.instance.CurHp + value1 < MeVo.instance.Hp)
			{
				MeVo.instance.CurHp += value1;

			} else {
				MeVo.instance.CurHp = MeVo.instance.Hp;
			}

			message = LanguageManager.GetWord ("DropGoodsController_100") + value1;
			HeadInfoItemManager.Instance.ShowHeadInfo(message, con.FIGHT_SHENGMING, go_world_pos, DialogEffect.POP, HeadInfoItemType.TypePetTalentHp, 1.4f, 36);

			// Sends the HP change through the buff control only when the map parser says syncing
			// is needed.
			if(AppMap.Instance.mapParser.NeedSyn)
			{
				BuffControl.Instance.BuffUpdateHpMp (2, 0, 1, value1);
			}
		}
		//蓝药水
		if (isMPMedicine == true) {
            
			if(value0 == 2)
			{
				//相对值计算
				value1 = (uint)Mathf.CeilToInt(MeVo.instance.Mp * (value1/10000f));
			}

			if(MeVo.instance.CurMp + value1 < MeVo.instance.Mp)
			{
				MeVo.instance.CurMp += value1;
				
			} else {
				MeVo.instance.CurMp = MeVo.instance.Mp;
			}

			message = LanguageManager.GetWord ("DropGoodsController_200") + value1;
			HeadInfoItemManager.Instance.ShowHeadInfo(message, con.FIGHT_FALI, go_world_pos, DialogEffect.POP, HeadInfoItemType.TypePetTalentMp, 1.4f, 36);
		}

	}
}
