/*
 * Drives one floor marker in the tower strip. Set reads the current map from ClimbTowerMode and
 * decides whether the marker is lit, whether it is the floor to fight, and whether a monster model
 * is attached. Update scales and raises the marker by its horizontal distance from the UI camera's
 * viewport centre and reports the centred floor through onLayer. Update does nothing until Init
 * has set uiCamera, and Init must also run before Set, which switches the two marker children.
 */
using System;
using Com.Game.Module.ClimbTower;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using UnityEngine;

public class ClimbTowerItem : MonoBehaviour
{
    public VoidLayer onLayer;
    private BaseDisplay display;

    private Camera uiCamera;
    private GameObject _lianhua;
    private GameObject _lianhua_an;
    private bool isInit;

    public SysThroughVo ThroughVo { get; set; }

    public bool IsFightMap { get; set; }

    public static int OnCenterIndex { get; set; }

    public bool IsOpen { get; set; }

    private void Start()
    {
        if (!isInit)
        {
            Init();
        }
    }

    /// <summary>
    /// The child lookups run only once, but every call resets the item to dark, not open and not
    /// the fight map, so Set can be applied again from a clean state on each status refresh.
    /// </summary>
    public void Init()
    {
        if (!isInit)
        {
            uiCamera = Singleton<MapControl>.Instance.MyCamera.UiCamera;
            _lianhua = NGUITools.FindChild(gameObject, "lianhua");
            _lianhua_an = NGUITools.FindChild(gameObject, "lianhua_an");
        }
        _lianhua.SetActive(false);
        _lianhua_an.SetActive(true);
        IsFightMap = false;
        IsOpen = false;
        isInit = true;
    }

    public void Set(SysThroughVo vo)
    {
        ThroughVo = vo;
        // Lit when the floor is below the current map, or when MapId equals LastMapId and is
        // non-zero, which means the current map has no next floor; that second case lights every
        // floor.
        if (Singleton<ClimbTowerMode>.Instance.MapId > vo.id || (Singleton<ClimbTowerMode>.Instance.MapId == Singleton<ClimbTowerMode>.Instance.LastMapId && Singleton<ClimbTowerMode>.Instance.MapId != 0))
        {
            IsOpen = true;
            _lianhua.SetActive(true);
            _lianhua_an.SetActive(false);
        }
        else
        {
            // The floor equal to the current map is the only one marked as the fight map, which is
            // the flag ChallengeOnClick checks.
            if (Singleton<ClimbTowerMode>.Instance.MapId == vo.id)
            {
                IsFightMap = true;
                IsOpen = true;
                _lianhua.SetActive(true);
                _lianhua_an.SetActive(false);
            }
        }
        // A monster model is created once for each floor up to the current map and disposed again
        // if the current map drops below this floor; vo.show supplies the monster id.
        if (Singleton<ClimbTowerMode>.Instance.MapId >= vo.id && display == null)
        {
            MonsterVo monsterVo = new MonsterVo();
            monsterVo.Type = 400;
            monsterVo.monsterId = Convert.ToUInt32(vo.show);
            monsterVo.Name = "monster";
            monsterVo.CurHp = 100000;
            // If the tower view has closed before the model finishes loading, the display is
            // disposed instead of placed.
            monsterVo.ModelLoadCallBack = dp =>
            {
                if (Singleton<ClimbTowerView>.Instance.IsOpened)
                    LoadMonsterCallback(dp, monsterVo.MonsterVO.model_radio);
                else
                    dp.Dispose();
            };
            display = MonsterDisplay.CreateMonster(monsterVo);
            display.GoBase.transform.parent = transform;
        }
        else
        {
            if (Singleton<ClimbTowerMode>.Instance.MapId < vo.id && display != null)
            {
                display.Dispose();
                display = null;
            }
        }
    }

    public void Destroy()
    {
        if (display != null)
        {
            display.Dispose();
            display = null;
        }
    }

    /// <summary>
    /// The second argument receives the monster's model_radio as a percentage: 100 gives a local
    /// scale of 60, and 50 gives 30.
    /// </summary>
    private void LoadMonsterCallback(BaseDisplay display, int monsterId)
    {
        display.GoBase.transform.parent = transform;

        NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Mode"));
        display.GoBase.transform.localPosition = new Vector3(0, -60, 0);
        display.GoBase.transform.localScale = 60 * Vector3.one * (float)monsterId * 0.01f;
        display.ChangeDire((int)Direction2D.Down);

        MonsterAiController com = display.Controller.gameObject.GetComponent<MonsterAiController>();
        if (null != com)
        {
            Destroy(com);
        }
        // Floors other than the fight map get a gray tint with 0.8 alpha.
        if (!IsFightMap)
        {
            Color color = Color.gray;
            color.a = 0.8f;
            ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, color);
        }
    }

    private void Update()
    {
        if (uiCamera == null)
            return;
        // xViewPos is the horizontal distance from the viewport centre, 0 at the centre and 0.5 at
        // either edge; xPos maps that to 1 down to 0 and is floored at 0.52. Example: xViewPos 0.1
        // gives scale 0.8 and y 20; xViewPos 0.3 gives 0.4, raised to 0.52, and y 60.
        float xViewPos = Mathf.Abs(uiCamera.WorldToViewportPoint(transform.position).x - 0.5f);
        float xPos = (0.5f - xViewPos) / 0.5f;
        if (xPos < 0.52f)
            xPos = 0.52f;
        // Only lit markers are scaled, while the y offset applies to every marker.
        if (_lianhua.activeInHierarchy)
            transform.localScale = new Vector3(xPos, xPos, xPos);
        Vector3 pos = transform.localPosition;
        pos.y = xViewPos * 200;
        transform.localPosition = pos;
        // onLayer fires every frame while the marker is within 0.1 of the centre, so the header
        // labels follow whichever floor is centred.
        if (xViewPos < 0.1 && onLayer != null)
        {
            onLayer(ThroughVo);
        }

        if (display != null && display.GoBase != null)
        {
            // The monster model is hidden once the marker is 0.4 or more from the centre.
            display.GoBase.SetActive(xViewPos<0.4f);

        }
    }

    public delegate void VoidDelegate(ClimbTowerItem cti);

    public delegate void VoidLayer(SysThroughVo tv);
}
