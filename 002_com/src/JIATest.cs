/*
 * Debug helper for a test scene: it spawns test monsters at the player's position and keeps them
 * in monsterList, so the N key can send all of them toward the player. The B key opens the
 * top-level view behind a cooldown, and DoGuide starts a fixed guide step. The N key does nothing
 * until CreateMonster has filled the list.
 */
using com.game;
using com.game.manager;
using com.game.module.Guide.GuideLogic;
using com.game.module.Guide;
using com.game.module.TopLevel;
using com.game.module.test;
using com.game.Public.core;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 在场景里创建怪物
/// 用于测试
/// </summary>
public class JIATest : MonoBehaviour
{
    List<MonsterDisplay> monsterList = new List<MonsterDisplay>();

    /// <summary>
    /// 怪物编号的key，便于递增，唯一编号
    /// </summary>
    ulong ID_KEY = 520;

    uint[] monsterIDs = { 930000, 930200, 930100, 910000, 809275 };

    float lastCreateMonsterTime = 0.0f;
    float createMonsterCD = 1.0f;

    public void AddRandomMonster()
    {
    }

    void Awake()
    {

    }

    public void CreateMonster()
    {
        MeDisplay me = AppMap.Instance.me;
        MonsterVo vo = new MonsterVo();
        vo.job = 10;

        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to 4
        // and every entry of monsterIDs can be drawn.
        uint monsterId = monsterIDs[Random.Range(0, monsterIDs.Length)];
        vo.monsterId = monsterId;
        // Post-increment: the first monster gets id 520, the next 521, and so on, so ids stay
        // unique within this component.
        vo.Id = ID_KEY++;
        vo.Name = LanguageManager.GetWord("JIATest_100");
        // The monster's X and Y come from the player's world x and z, so it spawns on the ground
        // plane under the player.
        vo.X = me.Controller.transform.position.x;
        vo.Y = me.Controller.transform.position.z;
        vo.Att = 1;
        vo.CurHp = 100000;
        MonsterDisplay display = AppMap.Instance.CreateMonster(vo);
        monsterList.Add(display);
    }

    void OnRandomMove()
    {
        int i = monsterList.Count;
        // Walks the list backwards; each monster is sent to the player's position at the moment of
        // the key press.
        while (--i > -1)
        {
            MonsterDisplay display = monsterList[i];
            MeDisplay me = AppMap.Instance.me;
            display.Controller.MoveTo(me.Controller.transform.position.x, me.Controller.transform.position.z, null, false);
        }
    }

    /// <summary>
    /// 临时测试按钮
    /// </summary>
    public void OnGUI()
    {
    }

    public void Update()
    {
        // Real time is used, so the cooldown ignores Time.timeScale; because lastCreateMonsterTime
        // starts at 0, a press 0.5 s after startup fails the 1 s check.
        float t = Time.realtimeSinceStartup;
        //快捷键创建顶级节点界面
        if (Input.GetKeyDown(KeyCode.B) && ((t - lastCreateMonsterTime) > createMonsterCD))
        {
            Singleton<TopLevelView>.Instance.OpenView();
            lastCreateMonsterTime = t;
        }

        if (Input.GetKeyDown(KeyCode.N))
        {
            OnRandomMove();
        }

    }

    void CheatHandler()
    {
        Debug.Log("检测到作弊！");
    }

    public void DoGuide()
    {
        //引导测试用例
        GuideManager.Instance.CurrentGuideType = GuideType.GuideTrumpGroup;
        // The current guide type is set before the guide logic is fetched and begun.
        GuideBase gl = GuideManager.Instance.GetGuideLogic(GuideType.GuideTrumpGroup);
        gl.BeginGuide();
    }

    void TestTuple()
    {
        Tuple<int, int> t = new Tuple<int, int>(1, 2);
        Debug.Log("元组t：" + t.item1);

        Tuple<string, float> t2 = new Tuple<string, float>("this tuple", 33.33f);
        Debug.Log("元组t2：" + t2.item1);

        Tuple<string, Tuple<int>> t3 = new Tuple<string, Tuple<int>>("this double tuple", new Tuple<int>(250));
        Debug.Log("元组t3：" + t3.item2.item1);
    }

}
