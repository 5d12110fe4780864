/*
 * Tests the engine's framework in this process rather than through the Player. It covers views
 * opening under their layer and closing, a destroyed view reopening, mode listeners being called,
 * and the message box. Each test that touches the scene or the modes holds Game.InProcess, as
 * tests in the process share them. NewScene builds a fresh view tree before views or messages are
 * used.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Assets.Scripts.com.game.module.CopyTarget;
using com.game.module;
using com.game.module.test;
using com.game.module.TopLevel;
using com.game.Public.Message;
using Com.Game.Module.GoldBox;
using PCustomDataType;
using UnityEngine;
using Xunit;

/// <summary>The framework that every module rests on: views, modes and MessageManager.</summary>
public class FrameworkTests
{
    /// <summary>
    /// Each row pairs a view with the layer it opens under. The first row's view destroys its game
    /// object on closing; the second only hides it.
    /// </summary>
    [Theory]
    [InlineData(true, "MiddleLayer")]
    [InlineData(false, "BaseLayer")]
    public void AViewOpensFromItsPrefabUnderItsLayerAndCloses(bool isDestroy, string layer)
    {
        StringBuilder errors = new StringBuilder();
        lock (Game.InProcess)
        {
            Game.NewScene();
            // Errors and exceptions logged while the view opens and closes are gathered here. They
            // are checked once the lock is left, so a logged failure fails the test even if the
            // view still appears.
            Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Error || type == LogType.Exception) errors.AppendLine(text); });
            IView view = isDestroy ? (IView)TopLevelUpView.Instance : CopyTargetView.Instance;
            view.OpenView();
            // The view's game object stays null until frames run. So frames are stepped, up to 300
            // times with 5 ms sleeps between them, until it exists.
            for (int i = 0; i < 300 && view.gameObject == null; i++)
            {
                Host.Frame();
                Thread.Sleep(5);
            }
            GameObject go = view.gameObject;
            Assert.NotNull(go);
            Assert.Equal(layer, go.transform.parent.name);
            // The layer object must sit directly under the view tree's own transform.
            Assert.Same(ViewTree.go.transform, go.transform.parent.parent);
            Assert.True(go.activeInHierarchy);
            Assert.Contains(view, ViewManager.openViewList);

            view.CloseView();
            Host.Frame();
            // The callback is cleared before the asserts, so a failed assert cannot leave it
            // registered for the next test.
            Application.RegisterLogCallback(null);
            Assert.DoesNotContain(view, ViewManager.openViewList);
            // A destroyed object compares equal to null. The destroyed row expects this of both go
            // and view.gameObject; the hidden row expects neither.
            Assert.Equal(isDestroy, go == null);
            Assert.Equal(isDestroy, view.gameObject == null);
            // For the hidden row the object remains but is inactive.
            Assert.False(go != null && go.activeSelf);
        }
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void AViewDestroyedOnClosingOpensAgainWithItsPagesAndAPageClosedBeforeItOpenedIsHidden()
    {
        const string Menu = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/StateLevelMenu(Clone)/";
        const string Open = "click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/TopLeft/btn_chenghao\nwait 0.5\n";
        string server;
        // The state-level menu is opened, closed by its close button and opened again before the
        // only dump.
        string output = Game.PlayFromCity(Open + "click " + Menu + "StateLevelView/btn_close\nwait 0.3\n" + Open + "dump", out server);
        // The state-level menu, destroyed on closing, fills its tabs anew at its second opening.
        Assert.DoesNotContain("Exception", output);
        Assert.Contains(Menu + "tab/ckb_stateLevel | True", output);
        Assert.Contains(Menu + "StateLevelView/left/tisheng/jingjie1/attrName | 攻击", output);
        // The guard page, which the menu closes in its Init before it ever opened, is hidden.
        Assert.DoesNotContain(Menu + "GuardSpriteView/btn_close", output);
    }

    [Fact]
    public void AModesUpdateReachesEachOfItsListeners()
    {
        List<string> heard = new List<string>();
        // The first listener also records whether the sender is the GoldBoxMode instance, which
        // gives "first 1True".
        DataUpateHandler first = (sender, code) => heard.Add("first " + code + (sender == GoldBoxMode.Instance));
        DataUpateHandler second = (sender, code) => heard.Add("second " + code);
        List<PMount> mounts = new List<PMount>();
        object param = null;
        DataUpateHandlerWithParam withParam = (sender, code, p) => param = p;
        lock (Game.InProcess)
        {
            GoldBoxMode.Instance.dataUpdated += first;
            GoldBoxMode.Instance.dataUpdated += second;
            MountMode.Instance.dataUpdatedWithParam += withParam;
            GoldBoxMode.Instance.SetGoldBuyInfo(1, 2, 3, 4, 5);
            // OnMountList must hand the same list instance to the listener as its parameter.
            MountMode.Instance.OnMountList(mounts);
            // Listeners are removed inside the lock, so no later test's updates reach them.
            GoldBoxMode.Instance.dataUpdated -= first;
            GoldBoxMode.Instance.dataUpdated -= second;
            MountMode.Instance.dataUpdatedWithParam -= withParam;
        }
        Assert.Equal(new[] { "first 1True", "second 1" }, heard);
        Assert.Same(mounts, param);
    }

    [Fact]
    public void MessagesShowTheNewestFiveAndGoAway()
    {
        lock (Game.InProcess)
        {
            Game.NewScene();
            // Six messages go in: m1 to m5, then one error. Only the newest five remain, so m1 is
            // dropped.
            for (int i = 1; i <= 5; i++)
            {
                MessageManager.Show("m" + i);
            }
            MessageManager.ShowError("error");
            Transform box = ViewTree.go.transform.Find("Message");
            UILabel[] labels = box.GetComponentsInChildren<UILabel>();
            Assert.Equal(new[] { "m2", "m3", "m4", "m5", "error" }, System.Array.ConvertAll(labels, l => l.text));
            Assert.Equal(Color.white, labels[0].color);
            Assert.Equal(Color.red, labels[4].color);
            // Older messages sit higher: m2's label is above the error's.
            Assert.True(labels[0].transform.localPosition.y > labels[4].transform.localPosition.y);
            // After 70 frames every message has gone and the box has no children left.
            for (int i = 0; i < 70; i++)
            {
                Host.Frame();
            }
            Assert.Equal(0, box.childCount);
        }
    }
}
