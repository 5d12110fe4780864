/*
 * Loads a test view from its asset bundle onto the middle layer. Init looks up five child widgets
 * by name but wires only one: a button whose click logs a line and closes the view through its
 * singleton.
 */
using com.game.module.test;
using UnityEngine;

public class FastGUITestView : BaseView<FastGUITestView>
{
    private UIToggle ckb_nn;

    private UIInput inp_1;

    private Button btn_zlbb;

    private Button btn_hc;

    private UISlider sld_ls;

    //授权资源路径
    override public string url
    {
        get
        {
            return "UI/FastGUITest/FastGUITestView.assetbundle";
        }
    }

    //界面层次
    override public ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }


    //初始化
    override protected void Init()
    {
        // The widgets must be found before the handlers are bound, because initClick reads
        // btn_zlbb.
        initView();
        initClick();
        initTextLanguage();

    }

    void initView()
    {
        btn_hc = this.FindInChild<Button>("btn_hc");
        sld_ls = this.FindInChild<UISlider>("sld_ls");
        ckb_nn = this.FindInChild<UIToggle>("ckb_nn");
        inp_1 = this.FindInChild<UIInput>("inp_1");
        btn_zlbb = this.FindInChild<Button>("btn_zlbb");
    }

    void initClick()
    {
        btn_zlbb.onClick = onzlbbClick;
    }

    void initTextLanguage()
    {

    }



    void onzlbbClick(GameObject go)
    {
        Debug.Log("dssssssssssssssssssssssssssssssssssssssssssssssssssssssss");
        Singleton<FastGUITestView>.Instance.CloseView();
    }


}
