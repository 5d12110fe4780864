/*
 * Shows the mount panel: a list of every configured mount, with owned ones merged from server
 * data, and a detail area for the selected mount. Init binds widgets, builds the player model and
 * calls MountControl.GetMountInfo; the list itself is built only when MountMode raises code 1.
 * UpdatedDataWithParam merges PMount records with SysMount config into MountData, sorts them and
 * fills the grid; toggling a row calls OnSlectMountChange, which redraws the detail area and
 * rebinds the buttons. curMountId ties these together, so a rebuild or a code 2 refresh keeps the
 * same mount selected. Code 3 plays a star effect on the current mount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Mount;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.Public.Confirm;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.Mall;
using com.game.module.test;
using com.game.Public.Rules;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

public class MountView : BaseView<MountView>
{
    UILabel labMountName;
    UILabel labLvl;
    UISprite qualifications;
    UISlider expSlider;
    UILabel labSpeed;
    UISlider[] talents;
    UILabel labAttPre;
    UILabel[] attrs;
    UISprite[] stars;
    UILabel nextAdd;
    UILabel sRate;
    private GameObject modelPoint;
    private GameObject have;
    private GameObject noHave;
    private GameObject tips;
    private GameObject tips1;
    private GameObject none;
    private UIGrid grid;
    private Button btnShow;
    private UIToggle auto;
    private Button btnEvolution;
    private Button btnOn;
    private Button help;
    private Button btnFeed;
    private Button btnTrain;
    private ItemContainer evolutionItem;

    // 数据
    List<MountData> mData = new List<MountData>();

    public override string url
    {
        get { return "UI/Mount/MountView.assetbundle"; }
    }
    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }
    public override bool isDestroy
    {
        get { return true; }
    }
    public override int panelID
    {
        get { return 125; }
    }
    protected override void Init()
    {
        FindInChild<Button>("btn_close").onClick = delegate(GameObject obj) { CloseView(); };
        labMountName = FindInChild<UILabel>("name");
        labLvl = FindInChild<UILabel>("lvl");
        labSpeed = FindInChild<UILabel>("speed");
        qualifications = FindInChild<UISprite>("qualifications");
        expSlider = FindInChild<UISlider>("exp");
        // Four talent sliders and four attribute labels, matched by index to rows of
        // MountData.attrs; rows beyond four are not shown.
        talents = new UISlider[4];
        for (var i = 0; i < talents.Length; i++)
        {
            talents[i] = FindInChild<UISlider>("talents/" + i);
        }
        labAttPre = FindInChild<UILabel>("attPre");
        attrs = new UILabel[4];
        for (var i = 0; i < attrs.Length; i++)
        {
            attrs[i] = FindInChild<UILabel>("attrs/" + i);
        }
        // Twelve star sprites, one per star level; OnSlectMountChange fills the first data.star of
        // them.
        stars = new UISprite[12];
        for (var i = 0; i < stars.Length; i++)
        {
            stars[i] = FindInChild<UISprite>("have/stars/" + i);
        }
        modelPoint = FindChild("model");
        // The model anchor is put on the "Mode" layer. Unlike the preview view, the model itself
        // keeps its own layer.
        modelPoint.layer = LayerMask.NameToLayer("Mode");

        have = FindChild("have");
        // Kept hidden until a mount is selected, because OnSlectMountChange switches between have
        // and noHave.
        have.SetActive(false);
        noHave = FindChild("noHave");
        tips = FindChild("tips");
        tips1 = FindChild("tips1");
        grid = FindInChild<UIGrid>("left/grid");
        btnShow = FindInChild<Button>("btn_show");
        FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject o)
        {
            RulesView.instance.ShowWindow(panelID, null);
        };

        auto = FindInChild<UIToggle>("have/auto");
        btnEvolution = FindInChild<Button>("have/btn_Evolution");
        btnOn = FindInChild<Button>("have/btn_on");
        help = FindInChild<Button>("have/help");
        nextAdd = FindInChild<UILabel>("have/nextAdd");
        sRate = FindInChild<UILabel>("have/sRate");
        btnFeed = FindInChild<Button>("have/feed");
        btnTrain = FindInChild<Button>("have/btn_develop");
        none = FindChild("have/none");

        evolutionItem = FindChild("have/item").AddMissingComponent<ItemContainer>().initContainer();
        // The tips stay visible only while the help button or the qualification icon is held down.
        help.onPress = delegate(GameObject o, bool s)
        {
            tips.SetActive(s);
        };
        FindInChild<UIWidgetContainer>("qualifications").onPress = delegate(GameObject o, bool s)
        {
            tips1.SetActive(s);
        };

        loadRoleModel();
		
        // Run last, after every widget field is bound, because the list and detail code reached
        // through UpdatedDataWithParam uses them.
        Singleton<MountControl>.Instance.GetMountInfo();
    }

    public override void Clear()
    {
        if (RoleModel != null)
        {
            RoleModel.Dispose();
            RoleModel = null;
        }
    }

    /// <summary>
    /// Single model shared by every list row; OnSlectMountChange swaps only its mount.
    /// </summary>
    public RoleDisplay RoleModel;

    private void loadRoleModel()
    {
        if (RoleModel == null || RoleModel.GoBase == null)
        {
            RoleModel = new RoleDisplay();
            RoleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, LoadRoleCallBack);
        }
    }

    public void LoadRoleCallBack(GameObject go)
    {
        // A model that loads after the view has closed is destroyed rather than attached.
        if(!IsOpened && go != null)
        {
            UnityEngine.Object.Destroy(go);
            return;
        }
        if (RoleModel != null && RoleModel.GoBase != null)
        {
            RoleModel.GoBase.transform.parent = modelPoint.transform;
            NGUITools.SetActive(RoleModel.GoBase, true);
            RoleModel.GoBase.transform.localPosition = Vector3.zero;
            RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(225, Vector3.up);
            RoleModel.GoBase.transform.localScale = Vector3.one;
            // Disables the cloth collider and hides all cloth children, so only the base model and
            // the mount show.
            RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
            {
                RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    #region 数据监听
    public override void RegisterUpdateHandler()
    {
        Singleton<MountMode>.Instance.dataUpdatedWithParam += UpdatedDataWithParam;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<MountMode>.Instance.dataUpdatedWithParam -= UpdatedDataWithParam;
    }

    /// <summary>
    /// Id of the selected mount. After the grid is rebuilt, it is used to re-select the same row,
    /// and it filters the code 2 and code 3 events.
    /// </summary>
    private uint curMountId;

    private void UpdatedDataWithParam(object sender, int code, object param)
    {
        if (code == 1)
        {
            var tm = param as List<PMount>;
            // Rebuilt from scratch on each code 1 event. A null or non-list param leaves only
            // unowned config entries.
            mData.Clear();
            if (tm != null)
            {
                foreach (PMount tmpMount in tm)
                {
                    MountData md = new MountData();
                    // Entries built from server records are the only ones marked owned; hav drives
                    // colors, panels and which buttons work.
                    md.hav = true;
                    md.mountId = tmpMount.mountId;
                    md.star = tmpMount.star;
                    md.grade = tmpMount.grade;
                    md.lvl = tmpMount.lvl;
                    md.exp = tmpMount.exp;
                    md.fightPoint = tmpMount.fightPoint;
                    mData.Add(md);
                }
            }

            List<SysMount> sml = BaseDataMgr.instance.GetDataListByType<SysMount>();
            // Adds a default entry, with fightPoint from MountMode.DefFightPoint, for each
            // configured mount the player lacks; then it builds attribute rows for every entry,
            // owned or not.
            foreach (var sm in sml)
            {
                var md = mData.Find(mu => mu.mountId == sm.id);
                if (md == null)
                {
                    md = new MountData();
                    mData.Add(md);
                    md.mountId = sm.id;
                    md.fightPoint = MountMode.DefFightPoint(sm.id);
                }
                // Each row becomes [attribute type, talent value, talent max, attribute value].
                // The config row is copied in first, then slot 3 is computed from the type and the
                // talent by talentToAttr.
                var attrs = md.attrs = new uint[sm.att.Length][];
                for (int i = 0; i < attrs.Length; i++)
                {
                    attrs[i] = new uint[4];
                    sm.att[i].CopyTo(attrs[i], 0);
                    attrs[i][3] = (uint)MountMode.talentToAttr(attrs[i][0], attrs[i][1]);
                }
                if (md.hav)
                {
                    // For owned mounts the config values are replaced: slot 3 comes from the
                    // server attribute block through GetAttr, and slot 1 comes from the server
                    // talent whose key matches the row's type. Rows without a matching talent keep
                    // the config talent.
                    var m = tm.Find(tmd => tmd.mountId == sm.id);
                    foreach (var imd in attrs)
                    {
                        imd[3] = GetAttr(imd[0],m.attr);
                    }
                    
                    for (var i = 0; i < attrs.Length; i++)
                    {
                        var tt = m.talent.Find(tpk => tpk.key == attrs[i][0]);
                        if (tt != null)
                        {
                            attrs[i][1] = tt.val;
                        }
                    }
                }

                md.sysMount = sm;
            }
            if(mData.Count>0)
            {
                // Sorted by grade descending, then owned first, then fight point descending (see
                // CompareMountData).
                mData.Sort(CompareMountData);
                
                GameObject selGo = null;
                var childCount = grid.transform.childCount;
                // Runs over whichever is larger, the existing rows or the data, so rows are
                // reused, new ones are cloned and extra ones are hidden. For example, 3 existing
                // children and 5 mounts gives rows 0-2 reused and rows 3-4 cloned.
                for(int i=0;i<childCount || i<mData.Count;i++)
                {
                    var go = FindChild("left/grid/" + i);
                    if (i < mData.Count)
                    {
                        var md = mData[i];
                        var sm = md.sysMount;
                        if(go==null)
                        {
                            // A missing row is cloned from the last existing row seen in this pass
                            // and then renamed to its index, so the "left/grid/i" lookup finds it
                            // on the next rebuild.
                            go = NGUITools.AddChild(grid.gameObject, selGo);
                        }
                        else
                        {
                            selGo = go;
                        }
                        go.SetActive(true);
                        go.name = i.ToString();
                        var lbl = go.FindInChild<UILabel>("name");
                        lbl.text = sm.name;
                        lbl.color = md.hav ? ColorConst.WHITE_COLOR : ColorConst.GRAY_COLOR;
                        var lbf = go.FindInChild<UILabel>("fightPoint");
                        lbf.text = LanguageManager.GetWord("MountView_100") + md.fightPoint;
                        lbf.color = md.hav ? ColorConst.YGOLD_COLOR : ColorConst.GRAY_COLOR;
                        var sprite = go.FindInChild<UISprite>("head");
                        // Unowned mounts use a gray atlas, and the head sprite is picked by
                        // imageIndex from head_pic.
                        sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas(md.hav ? "CommonIcon" : "CommonIcon_Gray");
                        sprite.spriteName = sm.head_pic[md.imageIndex].ToString();
                        var tg = go.GetComponent<UIToggle>();
                        tg.onStateChange = delegate(bool state)
                        {
                            // Reacts only when this toggle itself becomes active and is the toggle
                            // currently firing, so the detail area is redrawn once per selection.
                            if (state && UIToggle.current == tg)
                            {
                                OnSlectMountChange(md);
                            }
                        };
                        // Restores the previous selection after a rebuild; when curMountId is
                        // still 0, no row is switched on here.
                        if(md.mountId == curMountId)
                        {
                            tg.value = true;
                        }
                    }
                    else
                    {
                        go.SetActive(false);
                    }
                }
                grid.Reposition();
            }
        }
        else if (code == 2)
        {
            // Code 2 carries a single mount id, and the detail area is redrawn only if that mount
            // is the one shown.
            var mouid = (uint) param;
            if (curMountId == mouid)
            {
                var md = mData.Find(mu => mu.mountId == mouid);
                OnSlectMountChange(md);
            }
        }
        else if (code == 3)
        {
            // Code 3 carries the new star count. md.star still holds the old count at this point,
            // which ShowStarEffect compares against.
            byte star = (byte) param;
            var md = mData.Find(mu => mu.mountId == curMountId);
            if (md != null)
            {
                ShowStarEffect(md, star);
            }
        }
    }

    private void ShowStarEffect(MountData data, byte newStar)
    {
        // One effect id is used when the star count rises, the other when it stays the same or
        // drops.
        var eid = 30062;
        if (newStar <= data.star)
        {
            eid = 30063;
        }
        // Plays the effect on the higher of the two star counts, with a minimum of 1. For example,
        // old 4 and new 5 play on stars[4], a drop from 5 to 4 also plays on stars[4], and 0 to 0
        // plays on stars[0].
        var i = Math.Max((byte) 1, Math.Max(data.star, newStar));
        EffectMgr.Instance.CreateUIEffect(eid.ToString(),stars[i - 1].transform.position);
    }

    private int CompareMountData(MountData md1,MountData md2)
    {
        // Each comparison passes md2 first, so the order is descending. Because true sorts above
        // false, owned mounts come before unowned ones of the same grade; for example, grade 2
        // unowned sorts before grade 1 owned.
        var com = md2.grade.CompareTo(md1.grade);
        if (com != 0) return com;
        com = md2.hav.CompareTo(md1.hav);
        if (com != 0) return com;
        com = md2.fightPoint.CompareTo(md1.fightPoint);
        return com;
    }

    
    private void OnSlectMountChange(MountData data)
    {
        // Null can reach here from code 2 when the id is not in mData.
        if (data == null) return;
        curMountId = data.mountId;
        var mountData = data.sysMount;
        // The model's mount grade comes from stars, so it matches imageIndex + 1 and not the
        // server grade field.
        RoleModel.ChangeMount(data.mountId, MountMode.GetGradeFromStar(data.mountId, data.star));
        have.SetActive(data.hav);
        noHave.SetActive(!data.hav);
        // imageIndex picks the name prefix: index 0 uses plain text, and index 1 or any higher
        // index adds an NGUI color tag in front of the word.
        labMountName.text = (data.imageIndex == 0 ? LanguageManager.GetWord("MountView_200") : data.imageIndex == 1 ? "[B258F7]" + LanguageManager.GetWord("MountView_300") : "[ffd800]" + LanguageManager.GetWord("MountView_400")) + mountData.name;
        labLvl.text = "Lv." + (data.lvl);
        qualifications.spriteName = data.qualSp;
        // Unowned mounts keep the default lvl of 1, so the growth row for level 1 always exists
        // for them. The bar shows exp against that row's exp.
        var cur = BaseDataMgr.instance.GetDataById<SysMountGrow>(data.lvl);
        expSlider.value = (float)data.exp / (float)cur.exp;
        expSlider.gameObject.FindInChild<UILabel>("label").text = data.exp + "/" + cur.exp;
        // Speed is divided by 100 and given an explicit sign. For example, 1500 becomes "+15", and
        // 0 stays "0".
        labSpeed.text = string.Format(LanguageManager.GetWord("MountView_500"),
            (mountData.speed[data.imageIndex] / 100).ToString("+#;-#;0"));

        btnShow.onClick = delegate(GameObject o)
        {
            // Unowned mounts open the preview with 0 unlocked grades, so every ride button there
            // is disabled.
            Singleton<MountPreviewView>.Instance.OpenView(mountData, data.hav ? MountMode.GetGradeFromStar(data.mountId,data.star) : (byte) 0, data.grade);
        };
        var starData =
            BaseDataMgr.instance.GetDataById<SysMountStar>(data.mountId*100 + data.star);
        var at = starData.plus/100;
        labAttPre.text = string.Format("(+{0}%)",at);
        for (int i = 0; i < talents.Length; i++)
        {
            // A talent row is shown only when it exists and its max is non-zero, which also keeps
            // the slider ratio below from dividing by zero.
            bool have = i < data.attrs.Length && data.attrs[i][2] != 0;
            talents[i].gameObject.SetActive(have);
            attrs[i].gameObject.SetActive(have);
            if (have)
            {
                talents[i].value = (float)data.attrs[i][1] / (float)data.attrs[i][2];
                var desc = LanguageManager.GetWord("Role.Attr" + data.attrs[i][0]);
                talents[i].gameObject.FindInChild<UILabel>("desc").text = desc +
                                                                   LanguageManager.GetWord("MountView_600");
                talents[i].gameObject.FindInChild<UILabel>("label").text = data.attrs[i][1] + "/" + data.attrs[i][2];

                attrs[i].text = desc + ":";
                attrs[i].gameObject.FindInChild<UILabel>("value").text = data.attrs[i][3].ToString();
                // The bonus is rounded up from the value times the star percentage. For example, a
                // value of 250 with at = 15 gives 37.5, which shows as "+38".
                attrs[i].gameObject.FindInChild<UILabel>("add").text = "+" + Math.Ceiling(data.attrs[i][3]*at/100d);
            }
        }
        if (data.hav)
        {
            for (int i = 0; i < stars.Length; i++)
            {
                if (i < data.star)
                {
                    stars[i].spriteName = "star80";
                    // Stars 5 and 9 (indexes 4 and 8) use their own lit and unlit sprites; every
                    // other index uses the plain pair.
                    if (i == 4 || i == 8)
                    {
                        stars[i].spriteName = "star80_3";
                    }
                }
                else
                {
                    stars[i].spriteName = "star80_2";
                    if (i == 4 || i == 8)
                    {
                        stars[i].spriteName = "star80_4";
                    }
                }
            }
            
            // A star row without goods has no further evolution, so the cost widgets are hidden
            // and "none" is shown.
            SetEvolution(starData.goods.Length > 0);
            if (starData.goods.Length > 0)
            {
                nextAdd.text = starData.plus_every/100 + "%";
                sRate.text = starData.pro/100 + "%";
                var num = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint) starData.goods[0]);
                evolutionItem.setGoods((uint) starData.goods[0]);
                // Shows the bag count against the required amount, which is stored in goods[1],
                // next to the item id in goods[0].
                evolutionItem.labelNumber.text = num + "/" + starData.goods[1];
                evolutionItem.updateGoodsSprite();
                var itemName = evolutionItem.ItemVo.name;
                btnEvolution.onClick = delegate(GameObject o)
                {
                    // With the auto toggle on, the request is sent only after the player confirms
                    // a dialog that shows the price of a mall item. The auto flag is read again
                    // when confirmed, so its value at that moment is sent.
                    if (auto.value)
                    {
                        var limitDis = Singleton<MallMode>.Instance.GetLimitGoods(1, 97);
                        var str = string.Format(LanguageManager.GetWord("MountView_700"),itemName,limitDis.price);
                        ConfirmMgr.Instance.ShowOkCancelAlert2(str, "BuyMountEvolutionGoods", () =>
                        {
                            Singleton<MountControl>.Instance.MountEvolv(data.mountId, auto.value);
                        });
                    }
                    else
                    {
                        Singleton<MountControl>.Instance.MountEvolv(data.mountId, auto.value);
                    }
                };
            }
            // Owned mounts compare the server grade with imageIndex: when it is higher, the button
            // sends 0, otherwise it sends the grade from stars.
            btnOn.label.text = data.grade > data.imageIndex ? LanguageManager.GetWord("MountView_800") : LanguageManager.GetWord("MountView_900");
            btnOn.onClick = delegate(GameObject o)
            {
                Singleton<MountControl>.Instance.MountRide(data.mountId,
                    data.grade > data.imageIndex ? (byte) 0 : MountMode.GetGradeFromStar(data.mountId,data.star));
            };
            btnTrain.onClick = delegate(GameObject click)
            {
                Singleton<MonutTrainView>.Instance.OpenView(data.mountId);
            };
            btnFeed.onClick = delegate(GameObject click)
            {
                Singleton<MountFeedView>.Instance.OpenView(data.mountId);
            };
        }
        else
        {
            // Unowned mounts show progress toward unlocking: the bag count of soul_id against
            // compound_soul. Reaching the amount calls GetMount; below it, the guide view for the
            // item opens.
            var item = NGUITools.FindChild(noHave, "item").AddMissingComponent<ItemContainer>().initContainer();
            item.setGoods((uint) mountData.soul_id, 0, true);
            item.updateGoodsSprite();
            var itNum =
                Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint) mountData.soul_id);
            var slider = NGUITools.FindInChild<UISlider>(noHave, "num");
            // itNum was counted when the mount was selected. The button uses that same count, so
            // it reflects the bag as it was at selection until the detail area is redrawn.
            slider.value = (float) itNum/mountData.compound_soul;
            NGUITools.FindInChild<UILabel>(noHave, "num/label").text = itNum + "/" + mountData.compound_soul;
            var btnEvolutio = NGUITools.FindInChild<Button>(noHave, "btn_Evolution");
            btnEvolutio.label.text = itNum >= mountData.compound_soul
                ? LanguageManager.GetWord("MountView_1000")
                : LanguageManager.GetWord("MountView_1100");
            btnEvolutio.onClick = delegate(GameObject o)
            {
                if (itNum >= mountData.compound_soul)
                {
                    Singleton<MountControl>.Instance.GetMount(data.mountId);
                }
                else
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)mountData.soul_id);
                }
            };
        }
    }

    private void SetEvolution(bool show)
    {
        // Every evolution widget follows one flag, and "none" takes the opposite state, so exactly
        // one of the two states is visible.
        help.gameObject.SetActive(show);
        btnEvolution.gameObject.SetActive(show);
        evolutionItem.gameObject.SetActive(show);
        nextAdd.gameObject.SetActive(show);
        sRate.gameObject.SetActive(show);
        auto.gameObject.SetActive(show);
        none.SetActive(!show);
    }

    /// <summary>
    /// Maps a PropertyConst attribute type to its field in the server attribute block. hp and mp
    /// read the full values, and any unlisted type returns 0.
    /// </summary>
    public uint GetAttr(uint type, PCustomDataType.PBaseAttr att)
    {
        switch ((PropertyConst) type)
        {
            case PropertyConst.hp:
                return att.hpFull;
            case PropertyConst.mp:
                return att.mpFull;
            case PropertyConst.att:
                return att.att;
            case PropertyConst.def:
                return att.def;
            case PropertyConst.hit:
                return att.hit;
            case PropertyConst.dodge:
                return att.dodge;
            case PropertyConst.crit:
                return att.crit;
            case PropertyConst.flex:
                return att.flex;
            case PropertyConst.hurt_re:
                return att.hurtRe;
            case PropertyConst.def_re:
                return att.defRe;
            case PropertyConst.hurt:
                return att.hurt;
            case PropertyConst.att_gold:
                return att.attGold;
            case PropertyConst.att_wood:
                return att.attWood;
            case PropertyConst.att_water:
                return att.attWater;
            case PropertyConst.att_fire:
                return att.attFire;
            case PropertyConst.att_earth:
                return att.attEarth;
            case PropertyConst.def_gold:
                return att.defGold;
            case PropertyConst.def_wood:
                return att.defWood;
            case PropertyConst.def_water:
                return att.defWater;
            case PropertyConst.def_fire:
                return att.defFire;
            case PropertyConst.def_earth:
                return att.defEarth;
            case PropertyConst.speed:
                return att.speed;
            case PropertyConst.att_speed:
                return att.attSpeed;
            case PropertyConst.hp_cur:
                return att.hpCur;
            case PropertyConst.mp_cur:
                return att.mpCur;
            case PropertyConst.hurt_ratio_gold:
                return att.hurtRatioGold;
            case PropertyConst.hurt_ratio_wood:
                return att.hurtRatioWood;
            case PropertyConst.hurt_ratio_water:
                return att.hurtRatioWater;
            case PropertyConst.hurt_ratio_fire:
                return att.hurtRatioFire;
            case PropertyConst.hurt_ratio_earth:
                return att.hurtRatioEarth;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Merged view-side record for one list row, built from server data for owned mounts or from
    /// config alone for the rest.
    /// </summary>
    class MountData
    {
        public bool hav;
        public uint mountId;
        public byte state;

        public byte grade;
        /// <summary>
        /// Defaults to 1 so that unowned mounts still find a growth row when selected.
        /// </summary>
        public byte lvl = 1;
        public uint exp;
        public byte star;
        public uint fightPoint;
        /// <summary>
        /// One row per configured attribute, laid out as [type, talent, talent max, value]. Rows
        /// are filled by UpdatedDataWithParam and read by the detail area and by qualSp.
        /// </summary>
        public uint[][] attrs;
        public SysMount sysMount;

        public int imageIndex
        {
            // Zero-based index into the per-grade config arrays speed and head_pic. It is the
            // star-derived grade minus 1.
            get { return MountMode.GetGradeFromStar(mountId, star) - 1; }
        }

        public string qualSp
        {
            get
            {
                // The grade letter comes from the sum of the talent values in slot 1. For example,
                // four talents of 600 add up to 2400, which gives "A"; null or empty rows add up
                // to 0, which gives "C".
                uint att = 0;
                if (attrs != null && attrs.Length > 0)
                {
                    foreach (uint[] attr in attrs)
                    {
                        att += attr[1];
                    }
                }
                if (att > 3200)
                {
                    return "S";
                }
                if (att > 2000)
                {
                    return "A";
                }
                if (att > 1600)
                {
                    return "B";
                }
                return "C";
            }
        }

    }
    #endregion
}
