/*
 * Story overlay: a talk box with left and right bust anchors, plus aside, subtitle and emotion
 * sprites that story steps fill in. Clicks go back to StoryMode: the mask skips the current manual
 * step, and btn_skip stops the story. Every open starts with all panels hidden.
 */
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 剧情界面：对话框(左右半身像)、旁白、字幕、表情；点击屏幕跳过可手动切换的步骤，btn_skip 结束剧情。
    /// </summary>
    public class StoryView : BaseView<StoryView>
    {
        public GameObject AsideWindow;
        public UILabel AsideText;
        public GameObject SubtitleWindow;
        public UILabel SubtitleText;
        public UISprite LeftEmotionSprite;
        public UISprite RightEmotionSprite;
        private GameObject talkWindow;
        private UILabel talkName;
        private UILabel talkText;
        private Transform leftBust;
        private Transform rightBust;

        public override string url
        {
            get { return "UI/Story/StoryView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        protected override void Init()
        {
            AsideWindow = FindChild("aside");
            AsideText = FindInChild<UILabel>("aside/text");
            SubtitleWindow = FindChild("subtitle");
            SubtitleText = FindInChild<UILabel>("subtitle/text");
            LeftEmotionSprite = FindInChild<UISprite>("emotion/left");
            RightEmotionSprite = FindInChild<UISprite>("emotion/right");
            talkWindow = FindChild("talk");
            talkName = FindInChild<UILabel>("talk/name");
            talkText = FindInChild<UILabel>("talk/text");
            // ShowTalk parents busts from create steps under these anchors.
            leftBust = FindChild("talk/left").transform;
            rightBust = FindChild("talk/right").transform;
            // Full-screen mask, so a tap anywhere counts as a skip request.
            FindInChild<Button>("mask").onClick = delegate(GameObject go) { StoryMode.Instance.Skip(); };
            FindInChild<Button>("btn_skip").onClick = delegate(GameObject go) { StoryMode.Instance.StopStory(); };
        }

        protected override void HandleAfterOpenView()
        {
            // Runs on each open, so panels left on by an earlier story start hidden.
            AsideWindow.SetActive(false);
            SubtitleWindow.SetActive(false);
            LeftEmotionSprite.gameObject.SetActive(false);
            RightEmotionSprite.gameObject.SetActive(false);
            HideTalk();
        }

        public void ShowTalk(string name, string words, bool left, GameObject bust)
        {
            talkName.text = name;
            talkText.text = words;
            talkWindow.SetActive(true);
            if (bust != null)
            {
                // The caller picks the side. Local position and scale are reset so the bust sits
                // on its anchor whatever its earlier parent was.
                bust.transform.parent = left ? leftBust : rightBust;
                bust.transform.localPosition = Vector3.zero;
                bust.transform.localScale = Vector3.one;
                bust.SetActive(true);
            }
        }

        public void HideTalk()
        {
            talkWindow.SetActive(false);
            // Busts stay parented under the anchors and are only hidden, so every child of both
            // anchors is switched off.
            foreach (Transform parent in new Transform[] { leftBust, rightBust })
            {
                for (int i = 0; i < parent.childCount; i++)
                {
                    parent.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
    }
}
