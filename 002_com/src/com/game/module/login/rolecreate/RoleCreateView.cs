/*
 * Runs the role creation screen: on open the first job is selected and a random name is fetched,
 * and create checks the name and sends it with a job number to LoginControl. Job toggles are found
 * by child names 1 to 3, so the job sent is the toggle's index plus one.
 */
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using UnityEngine;

namespace com.game.module.login.rolecreate
{
    /// <summary>
    /// 创建角色：选职业(jobs/1..3)，输入或随机名字，创建。
    /// </summary>
    public class RoleCreateView : BaseView<RoleCreateView>
    {
        private UIInput inpName;
        private UIToggle[] jobs = new UIToggle[3];

        public override string url
        {
            get { return "UI/Login/RoleCreateView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            inpName = FindInChild<UIInput>("inp_name");
            for (int i = 0; i < jobs.Length; i++)
            {
                jobs[i] = FindInChild<UIToggle>("jobs/" + (i + 1));
            }
            FindInChild<Button>("btn_random").onClick = RandomOnClick;
            FindInChild<Button>("btn_create").onClick = CreateOnClick;
        }

        protected override void HandleAfterOpenView()
        {
            jobs[0].value = true;
            RandomOnClick(null);
        }

        private void RandomOnClick(GameObject go)
        {
            Singleton<RoleRandomNameMode>.Instance.LoadRandomNameData(() => {
                // The name is filled only after RoleRandomNameMode has loaded its data;
                // Random.Range with int bounds excludes the upper bound, so 1 or 2 is passed.
                inpName.value = Singleton<RoleRandomNameMode>.Instance.getRandomName(Random.Range(1, 3));
            });
        }

        private void CreateOnClick(GameObject go)
        {
            // An empty result from CheckName means the name was rejected, and nothing is sent.
            string name = Singleton<RoleRandomNameMode>.Instance.CheckName(inpName.value.Trim());
            if (name == string.Empty)
            {
                MessageManager.Show(LanguageManager.GetWord("RoleCreateView_100"), MessageManager.ShowType.NORMAL);
                return;
            }
            // Stays 1 when no toggle is on; if more than one is on, the last one in the loop wins.
            byte job = 1;
            for (int i = 0; i < jobs.Length; i++)
            {
                if (jobs[i].value)
                {
                    job = (byte)(i + 1);
                }
            }
            Singleton<LoginControl>.Instance.CreateRole(name, job);
        }
    }
}
