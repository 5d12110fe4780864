/*
 * Counts down whole seconds on a label and runs callBack when the back button is pressed or the
 * count reaches zero. Awake wires the button and draws the starting value, and Update ticks once
 * per second.
 */
using UnityEngine;
using System;
using com.game.manager;

public class BattleResultAutoGoCity : MonoBehaviour
{
    private UILabel lab_countdown ;
    private Button btn_back;

    private float lastUpdateTime;

    public int currTime = 10;

    public Action callBack;

    void Awake()
    {
        lab_countdown = NGUITools.FindInChild<UILabel>(gameObject, "countdown");
        btn_back = NGUITools.FindInChild<Button>(gameObject, "btn_back");

        btn_back.onClick = OnBackClick;
        UpdateTimeLab();
    }

    private void OnBackClick(GameObject go)
    {
        if (callBack != null)
        {
            callBack();
        }
    }

    private void UpdateTimeLab()
    {
        lab_countdown.text = currTime + LanguageManager.GetWord("BattleResultAutoGoCity_100") ;
    }


    void Update()
    {
        // lastUpdateTime starts at zero, so the first tick may land on the very first frame; later
        // ticks come at least a second apart.
        if ( Time.time - lastUpdateTime >= 1)
        {
            lastUpdateTime = Time.time;
            --currTime;
            if (currTime <= 0)
            {
                if (callBack != null)
                {
                    callBack();
                }
            }
            UpdateTimeLab();
        }
    }

}
