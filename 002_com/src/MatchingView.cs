/*
 * Shows a top-layer dialog while matching runs, with an animated label and a cancel button. The
 * caller opens it with OpenView(callback), which stores the callback before the base view opens.
 * Pressing cancel only invokes that callback and does not close the dialog itself. The view closes
 * when the map module raises its data-updated event with code 40000; it listens through
 * RegisterUpdateHandler. The label shows content plus zero to three dots and is redrawn every half
 * second.
 */
using System;
using UnityEngine;

public class MatchingView : com.game.module.test.BaseView<MatchingView>
{
    private Button btnCancel;

    private UILabel matchTime;

    public Action CancelMatchCallBack;

    /// <summary>
    /// Read from LanguageManager when the instance is created, not when the view opens.
    /// </summary>
    public string content = com.game.manager.LanguageManager.GetWord("MatchingView_100");

    public override string url
    {
        get
        {
            return "UI/Public/MatchingView.assetbundle";
        }
    }

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    public override com.game.module.test.ViewLayer layerType
    {
        get
        {
            return com.game.module.test.ViewLayer.TopUILabyer;
        }
    }

    public override void CloseView()
    {
        base.CloseView();
    }

    protected override void Init()
    {
        this.btnCancel = this.FindInChild<Button>("btn_cel");
        this.btnCancel.onClick = new UIWidgetContainer.VoidDelegate(this.CancelMatch);
        this.matchTime = this.FindInChild<UILabel>("time");
    }

    private float nextTime = 0f;

    private float nextShowTipsTime = 0f;
    public override void Update()
    {
        if(Time.time>nextTime)
        {
            // Throttles redraws to at most one every 0.5 seconds.
            nextTime = Time.time + 0.5f;
            string str = content;
            // Dot count follows whole seconds: at 6.3 s, 6 % 4 gives two dots, and it cycles 0, 1,
            // 2, 3.
            int ct = (int)Time.time%4;
            for (int i = 0; i < ct; i++)
            {
                str += ".";
            }
            matchTime.text = str;
        }
    }

    public void OpenView(Action callBack)
    {
        CancelMatchCallBack = callBack;
        base.OpenView();
    }

    public void CancelMatch(GameObject go)
    {
        // With no callback stored, the button does nothing.
        if (CancelMatchCallBack != null)
        {
            CancelMatchCallBack();
        }
    }

    public override void RegisterUpdateHandler()
    {
        com.game.module.test.Singleton<com.game.module.map.MapMode>.Instance.dataUpdated
            += new com.game.module.test.DataUpateHandler(this.DataUpdated);
    }

    public override void CancelUpdateHandler()
    {
        // Removing a new delegate works because C# delegates compare equal by target and method.
        com.game.module.test.Singleton<com.game.module.map.MapMode>.Instance.dataUpdated
            -= new com.game.module.test.DataUpateHandler(this.DataUpdated);
    }

    public override void DataUpdated(object sender, int code)
    {
        switch (code)
        {
            case 40000:
                this.CloseView();
                break;
            default:
                break;
        }
    }
}
