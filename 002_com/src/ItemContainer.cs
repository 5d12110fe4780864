/*
 * Displays one goods slot as an NGUI button, with an icon, a quality border, a count label, a
 * highlight sprite and, for equipment, a glow effect loaded from an asset. initContainer runs
 * once, from Start or from a direct call, and copies in the child layout of a template object that
 * ItemManager supplies, then caches the sprite and label references. setGoods clears the cached
 * records and sorts the id into equipment, power goods, base goods or other. It then fetches the
 * matching config record, updates the glow through setEquipEffect and registers a tips popup. The
 * GoodsInfo, ItemVo and EquipVo getters fill those caches on first read. The glow loads
 * asynchronously, so OnDestroy raises isDestroy and the load callback checks it before touching
 * the hierarchy.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using Com.Game.Utils;
using UnityEngine;
using com.game.consts;
using System;
using com.game.module.effect;
using com.game.utils;

public class ItemContainer : Button
{
    public enum ItemBorderType
    {
        BorderTypeNone = 0, //不需要边框 与Mask匹配来使用
        BorderDefault = 1,  //默认颜色的边框
        BorderSpecial = 2,  //特殊颜色的边框
    }

    public Rect size = new Rect(0, 0, 80, 80);
    
    /// <summary>
    /// Server-side goods record. setGoods fills it for equipment; for any other goods it stays null
    /// until the GoodsInfo getter fetches it.
    /// </summary>
    private PCustomDataType.PGoods _goodsInfo;
    private SysItemVo _itemVo;
    private SysEquipVo _equipVo;
    private SysPower _powerVo;
    private bool _isEquip;
    /// <summary>
    /// When true, setGoods registers a tips popup for the goods on this button.
    /// </summary>
    private bool _tipsActive = true;
    
    [HideInInspector]
    private uint _id;
    [HideInInspector]
    private uint _goodsId;
    [HideInInspector]
    public uint AddtionalId;
    /// <summary>
    /// The child named "effect" that holds the equipment glow. setEquipEffect looks it up again by
    /// name on each call, because the load callback can replace it.
    /// </summary>
    GameObject effect=null;
    /// <summary>
    /// The color the current glow was loaded for. setEquipEffect starts a new load only when the
    /// incoming color differs from this value and is not 0.
    /// </summary>
    int _oringinalColor;
    
    public uint Id
    {
        get
        {
            return _id;
        }
        set
        {
            _id = value;
        }
    }
    
    public uint GoodsId
    {
        get
        {
            return _goodsId;
        }
        set
        {
            _goodsId = value;
        }
    }

	/// <summary>
	/// An id of 0 resolves equipment from its goods-id template, while a non-zero id resolves one
	/// specific owned instance. With showEffect false, an equipment slot keeps whatever glow it
	/// already has. ClearData runs first so that records left from a previous goods of another type
	/// cannot affect isEmpty or the lazy getters.
	/// </summary>
	public void setGoods(uint goodsId, uint id=0, bool showEffect=true) {
        ClearData();
        _id = id;
        _goodsId = goodsId;
        
        if (GoodsConst.IsEquip(_goodsId))
		{
            // ClearData has just nulled _goodsInfo, so this always lands in the else branch and
            // resets the color to 0. As a result, any non-zero equipment color counts as new in
            // setEquipEffect and starts a load.
            if(_goodsInfo!=null && _goodsInfo.equip[0]!=null){
                _oringinalColor=_goodsInfo.equip[0].color;
            } else {
                _oringinalColor=0;
            }
            if (_id == 0)
            {
                _goodsInfo = GoodsConst.GetEquipPGoodsInfoByGoodsId(_goodsId);
            }
            else
            {
                _goodsInfo = GoodsConst.GetEquipPGoodsInfoById(_id);
            }
            _equipVo = BaseDataMgr.instance.getEquipVo(_goodsId);
            
            //显示装备特效
            if (showEffect)
            {
                setEquipEffect(_goodsInfo);    
            }
        }
        else if (GoodsConst.IsPowerGoods(_goodsId))
        {
            _powerVo = BaseDataMgr.instance.GetDataById<SysPower>(_goodsId);
            // Goods that are not equipment pass null, which removes any glow left from an earlier
            // equipment.
            setEquipEffect(null);
        }
        else if (GoodsConst.IsBaseGoods(_goodsId))
		{		
			_itemVo = BaseDataMgr.instance.getGoodsVo(_goodsId);
			setEquipEffect(null);
		}
		else{
			// No record is cached for an unknown category, so isEmpty returns true for it.
			_goodsInfo=null;
			setEquipEffect(null);
		}
		if(_tipsActive){
			Singleton<TipsManager>.Instance.openTipsByGoodsId(_goodsId,this,PopupRule.A_AutoRule);
		}
	}

    /// <summary>
    /// Picks an effect resource from equip[0].color for the values 2 through 7; any other color
    /// leaves the path empty. An equip record with pos 7 or 8 overrides the choice. An existing
    /// glow is destroyed when the color changed or is 0, and a new one loads only for a changed,
    /// non-zero color. Example: color 0 on a pos 8 item gives a non-empty path, so the old glow is
    /// destroyed, but nothing new loads.
    /// </summary>
    public void setEquipEffect(PCustomDataType.PGoods pGoods)
    {
        effect = NGUITools.FindChild(this.gameObject,"effect");
        if(pGoods!=null && pGoods.equip[0]!=null)
        {
            string path = String.Empty;
            switch(pGoods.equip[0].color)
            {
                case 2:
                    path = "30045";
                    break;
                case 3:
                    path = "30046";
                    break;
                case 4:
                    path = "30047";
                    break;
                case 5:
                    path = "30048";
                    break;
                case 6:
                    path = "30049";
                    break;
                case 7:
                    path = "30050";
                    break;
            }
            // _equipVo was set by setGoods before this call; a null one skips the override.
            if(_equipVo!=null){
                if(_equipVo.pos==8 || _equipVo.pos==7){
                    path = "30050";
                }
            }
            if(!String.IsNullOrEmpty(path))
            {
                if(effect!=null){
                    if(_oringinalColor!=pGoods.equip[0].color || pGoods.equip[0].color ==0)
                    {
                        GameObject.Destroy(effect);
                        effect=null;
                    }
                }
                // The color is recorded before the asynchronous load starts, so a repeat call with
                // the same color during the load does not start a second one.
                if(_oringinalColor!=pGoods.equip[0].color && pGoods.equip[0].color!=0)
                {
                    _oringinalColor=pGoods.equip[0].color;
                    var url=UrlUtils.GetUIEffectUrl(path);
                    AssetManager.Instance.LoadAsset<UnityEngine.GameObject>(url,(obj1)=>{
                        if(obj1!=null)
                        {
                            // The callback can arrive after this container has been destroyed;
                            // isDestroy is set in OnDestroy.
                            if(this.isDestroy){
                                return ;
                            }
                            effect = NGUITools.FindChild(this.gameObject,"effect");
                            if(effect!=null){
                                // Destroy only takes effect at the end of the frame. Renaming the
                                // old object first keeps later lookups by "effect" from finding it
                                // in the meantime.
                                effect.name="_effect";
                                GameObject.Destroy(effect);
                                effect=null;
                            }
                            var g=GameObject.Instantiate(obj1) as GameObject;
                            CommonEffectControler.DoGameObject(g,url);
                            // The effect goes to the Viewport layer when this container sits on
                            // the NGUI layer, and to TopUI otherwise.
                            switch(LayerMask.LayerToName(this.gameObject.layer))
                            {
                                case "NGUI":
                                     NGUITools.SetLayer(g,LayerMask.NameToLayer("Viewport")); 
                                break;
                                default:
                                    NGUITools.SetLayer(g,LayerMask.NameToLayer("TopUI")); 
                                    break;
                            }
                            g.SetActive(false);
                            g.name = "effect";
                            // Assigning transform.parent keeps the world scale and so changes
                            // localScale. Saving it first lets the prefab's own local scale be
                            // restored after reparenting.
                            Vector3 temp = g.transform.localScale;
                            g.transform.parent = this.transform;
                            g.transform.localPosition = Vector3.zero;
                            g.transform.localScale=temp;
                            g.transform.localEulerAngles = Vector3.zero;
                            g.SetActive(true);
                        }
                    });
                }
            }
            else if(effect!=null)
            {
                GameObject.Destroy(effect);
                effect=null;
            }
        }
        else if(effect!=null)
        {
            Destroy(effect);
            effect=null;
        }
	}
	
	/// <summary>
	/// initContainer is guarded by _isInit and returns this, so code that needs the sprite
	/// references before Start can call it directly and chain on the result.
	/// </summary>
	void Start(){
		initContainer ();
	}
    public ItemContainer()
    {

    }

	public static string IC_BACKGROUND = "background";
	public static string IC_EFFECT_BACKGROUND = "effect_background";
	public static string IC_COLOR_BORDER = "pzk";
	public static string IC_ICON = "icon";
	public static string IC_HIGHTLIGHT = "hightlight";
	public static string IC_NUM = "num";
    public static string IC_LV_TAG = "lv_tag";

    [HideInInspector]
    public UISprite spriteBackground;
    [HideInInspector]
    public UISprite spriteEffectBackground;
    [HideInInspector]
    public UISprite spriteColorBorder;
    [HideInInspector]
    public UISprite spriteIcon;
    [HideInInspector]
    public UISprite spriteLevelTag;
    [HideInInspector]
    public UISprite spriteHightlight;
    [HideInInspector]
    public UILabel labelNumber;
    
    protected bool _isInit;
    private bool isDestroy = false;

    /// <summary>
    /// Every child looked up below must exist after the merge. Otherwise Find returns null and the
    /// .gameObject access throws.
    /// </summary>
    public ItemContainer initContainer()
    {
        if (!_isInit)
        {
            //方便美工再制作时不需要修改脚本
            GameObject temp = Singleton<ItemManager>.Instance.GetItemContainer();
            // The loop runs backwards because each moved child leaves the template's child list.
            // Children whose name already exists here are kept, and the template's copy is
            // destroyed along with it.
            for (int i = temp.transform.childCount - 1; i >= 0; i--)
            {
                Transform child = temp.transform.GetChild(i);
                if (gameObject.transform.Find(child.name) == null)
                {
                    // Reparenting keeps world values, so the local position and scale are saved
                    // and restored.
                    Vector3 pos = child.localPosition;
                    Vector3 scale = child.localScale;
                    child.parent = gameObject.transform;
                    child.localPosition = pos;
                    child.localScale = scale;
                }
            }
            // The template is detached before Destroy because Destroy is deferred to the end of
            // the frame.
            temp.transform.parent = null;
            GameObject.Destroy(temp);

            //原始结构
            GameObject background = gameObject.transform.Find(IC_BACKGROUND).gameObject;
            spriteBackground = background.GetComponent<UISprite>();

            GameObject effect_background = gameObject.transform.Find(IC_EFFECT_BACKGROUND).gameObject;
            spriteEffectBackground = effect_background.GetComponent<UISprite>();

            GameObject pzk = gameObject.transform.Find(IC_COLOR_BORDER).gameObject;
            spriteColorBorder = pzk.GetComponent<UISprite>();

            GameObject icon = gameObject.transform.Find(IC_ICON).gameObject;
            spriteIcon = icon.GetComponent<UISprite>();

            GameObject lv_tag = gameObject.transform.Find(IC_LV_TAG).gameObject;
            spriteLevelTag = lv_tag.GetComponent<UISprite>();

            GameObject hightlight = gameObject.transform.Find(IC_HIGHTLIGHT).gameObject;
            spriteHightlight = hightlight.GetComponent<UISprite>();
            highLight = spriteHightlight;
            spriteHightlight.SetActive(false);

            GameObject num = gameObject.transform.Find(IC_NUM).gameObject;
            labelNumber = num.GetComponent<UILabel>();

            background.SetActive(true);
            pzk.SetActive(true);
            icon.SetActive(true);
            num.SetActive(true);

            // A collider is added only when none exists, centred and sized 100 by 100.
            BoxCollider box = gameObject.GetComponent<BoxCollider>();
            if (box == null)
            {
                box = NGUITools.AddMissingComponent<BoxCollider>(gameObject);
                box.center = Vector3.zero;
                box.size = new Vector3(100f, 100f);
            }

            _isInit = true;
        }

        return this;
    }
    
    /// <summary>
    /// Resets the slot to the empty icon, drops the cached records, removes the glow child and
    /// clears the onPress handler.
    /// </summary>
    public void Clear()
    {
        ClearData();
        Singleton<ItemManager>.Instance.InitItem(gameObject, ItemManager.Instance.EMPTY_ICON, ItemType.BaseGoods);
        // A count of 0 with checkEmpty true takes the empty-icon branch of setItemCount, so the
        // label is not rewritten here.
        setItemCount (0 ,true,false);
        GameObject effect = NGUITools.FindChild(this.gameObject, "effect");
        if (effect != null)
        {
            GameObject.Destroy(effect);
            effect = null;
        }
        onPress=null;
    }

    private void ClearData()
    {
        _goodsInfo = null;
        _itemVo = null;
        _powerVo = null;
        _equipVo = null;
    }
    
    private void OnDestroy()
    {
        isDestroy = true;
    }
    
    /// <summary>
    /// Reads only the fields that setGoods sets, not the lazy getters. Equipment counts as empty
    /// without an equip record; other goods count as empty when they have neither an item record
    /// nor a power record.
    /// </summary>
    public bool isEmpty()
    {
        return IsEquip ? _equipVo == null : (_itemVo == null && _powerVo == null);
    }
    
	public void setTipsActive(bool value=true) {
		_tipsActive = value;
    }

    /// <summary>
    /// The count comes through the lazy GoodsInfo getter; when it returns null, the label is left
    /// unchanged.
    /// </summary>
    public void updateGoodsSprite()
    {
        Singleton<ItemManager>.Instance.InitItem(gameObject, GoodsId, GoodsConst.getItemType(GoodsId));
        if (GoodsInfo != null)
        {
            setItemCount(GoodsInfo.count, true , false);
        }
    }
    
    private uint _itemCount;

    /// <summary>
    ///  设置格子的数量
    /// </summary>
    /// <param name="count">数量 如果空出现空白</param>
    /// <param name="checkEmpty">是否要检查空出现空白图片</param>
    /// <param name="forceShow">强制显示1个道具的情况</param>
    public void setItemCount(uint count, bool checkEmpty = true, bool forceShow = false)
    {
        // count is unsigned, so count <= 0 means exactly 0. Examples: with forceShow false, a
        // count of 1 shows an empty label and 5 shows "5"; with forceShow true, 1 shows "1". A
        // count of 0 with checkEmpty false shows an empty label.
        _itemCount = count;
        if (count <= 0 && checkEmpty)
        {
            Singleton<ItemManager>.Instance.InitItem(this, ItemManager.Instance.EMPTY_ICON, ItemType.BaseGoods);
        }
        else
        {
            if (forceShow)
            {
                labelNumber.text = count.ToString();
            }
            else
            {
                labelNumber.text = count > 1 ? count.ToString() : string.Empty;
            }

            labelNumber.SetActive(true);
        }
    }

    public uint itemCount()
    {
        return _itemCount;
    }

    /// <summary>
    /// Equipment resolves by its goods-id template, even when Id is set; other goods resolve
    /// through GoodsMode by Id. The result stays cached until ClearData runs or the setter is used.
    /// </summary>
    public PCustomDataType.PGoods GoodsInfo
    {
        get
        {
            if (_goodsInfo == null)
			{
                if (GoodsConst.IsEquip(GoodsId))
				{
                    _goodsInfo = GoodsConst.GetEquipPGoodsInfoByGoodsId(GoodsId);
                }
                else
                {
                    _goodsInfo = Singleton<GoodsMode>.Instance.GetPGoodsById(Id);
                }
            }
            return _goodsInfo;
        }
        set
        {
            _goodsInfo = value;
        }
    }
    
    public SysPower PowerVo
    {
        get
        {
            return _powerVo;
        }
    }
    
    /// <summary>
    /// Resolves from GoodsInfo.goodsId, which is read through the lazy getter.
    /// </summary>
    public SysItemVo ItemVo
    {
        get
        {
            if (_itemVo == null && GoodsInfo != null)
            {
                _itemVo = BaseDataMgr.instance.getGoodsVo(GoodsInfo.goodsId);
            }
            return _itemVo;
        }
    }
    
    /// <summary>
    /// Reads the _goodsInfo field directly rather than the GoodsInfo getter, so it expects setGoods
    /// to have filled that field already.
    /// </summary>
    public SysEquipVo EquipVo
    {
        get
        {
            if (_equipVo == null)
            {
                _equipVo = GoodsConst.GetEquipVoById(_goodsInfo.id); ;
            }
            return _equipVo;
        }
    }

    /// <summary>
    /// Worked out again from _goodsId on each read.
    /// </summary>
    public bool IsEquip
    {
        get
        {
            return GoodsConst.IsEquip(_goodsId);
        }
    }
}
