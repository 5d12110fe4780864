/*
 * A monster: its model from its config row and, on a map, the monster controllers (AI, attack,
 * move, hit and death); one made by CreateMonster for a view gets only a BaseControler. It says its idle or fight words for four seconds, and isTransparent fades
 * it to 0.3. Over it hangs its health bar (HUD), shown once it is hurt.
 */
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.controller;
using com.u3d.bases.display.controler;
using com.game.module.hud;
using UnityEngine;

namespace com.u3d.bases.display.character
{
    public class MonsterDisplay : ActionDisplay
    {
        private bool _isTransparent;
        private bool _inView;

        protected override string SortingLayer
        {
            get { return "Player"; }
        }

        public SysMonsterVo MonsterVo
        {
            get { return GetMeVoByType<MonsterVo>().MonsterVO; }
        }

        public bool isTransparent
        {
            get { return _isTransparent; }
            set
            {
                _isTransparent = value;
                if (GoCloth != null)
                    ModelEffectManager.ChangeAlpha(GoCloth, value ? 0.3f : 1f);
            }
        }

        public static void SetMonsterUrl(MonsterVo vo)
        {
            SysMonsterVo sysVo = vo.MonsterVO;
            vo.ModelID = sysVo.res.ToString();
            vo.ClothUrl = "Model/Monster/" + vo.ModelID + "/Model/BIP.assetbundle";
            vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + sysVo.print + ".assetbundle";
        }

        /// <summary>
        /// A monster shown by itself, as in a view's showcase.
        /// </summary>
        public static MonsterDisplay CreateMonster(MonsterVo vo)
        {
            MonsterDisplay display = new MonsterDisplay();
            display._inView = true;
            SetMonsterUrl(vo);
            display.SetVo(vo);
            return display;
        }

        protected override void AddScript(GameObject go)
        {
            if (go.GetComponent<BaseControler>() != null)
                return;
            if (_inView)
            {
                Controller = go.AddComponent<BaseControler>();
                Controller.Me = this;
                return;
            }
            base.AddScript(go);
            Destroy(Controller.AttackController);
            MonsterAttackController attack = go.AddComponent<MonsterAttackController>();
            attack.MeController = Controller as ActionControler;
            Controller.AttackController = attack;
            MonsterMoveController move = go.AddComponent<MonsterMoveController>();
            move.MeController = Controller as ActionControler;
            Controller.MoveController = move;
            MonsterDeathController death = go.AddComponent<MonsterDeathController>();
            death.MeController = Controller as ActionControler;
            Controller.DeathController = death;
            MonsterAiController ai = go.AddComponent<MonsterAiController>();
            ai.MeController = Controller as ActionControler;
            Controller.AiController = ai;
            ai.SetAi(true);
            BoxCollider = GoCloth.GetComponent<BoxCollider>();
            GetMeVoByType<MonsterVo>().Controller = Controller as ActionControler;
            GameObject pivot = NGUITools.AddChild(go);
            pivot.name = "pivot";
            pivot.transform.localPosition = new Vector3(0, BoxCollider != null ? BoxCollider.center.y + BoxCollider.size.y / 2f + 0.3f : 2f, 0);
            GameObject health = HudView.Instance.AddItem("health", pivot.transform, HudView.Type.Monster, 18);
            InitHealthView(health);
            Controller.GoHealth = health;
            GetMeVoByType<MonsterVo>().DataUpdatedHandler += HealthUpdate;
        }

        /// <summary>
        /// The bar over the monster shows once it is hurt, as much as it has left, and goes when it dies.
        /// </summary>
        private void HealthUpdate(int code)
        {
            MonsterVo vo = GetMeVoByType<MonsterVo>();
            if (code != BaseRoleVo.DATA_HP_UPDATE || _healthSlider == null || vo == null)
                return;
            _healthSlider.value = (float)vo.CurHp / vo.Hp;
            _healthSlider.transform.parent.gameObject.SetActive(vo.CurHp > 0);
        }

        private static void Destroy(Object obj)
        {
            Object.Destroy(obj);
        }

        public void SpeakWord()
        {
            Speak(MonsterVo.idle_speak);
        }

        public void SpeakFightWords()
        {
            Speak(MonsterVo.fight_speak);
        }

        private void Speak(string words)
        {
            if (_speakGameObject == null || string.IsNullOrEmpty(words))
                return;
            string[] list = StringUtils.GetValueListFromString(words, ',');
            SpeakLabel.text = list[Random.Range(0, list.Length)];
            _speakGameObject.SetActive(true);
            vp_Timer.In(4, delegate() { if (_speakGameObject != null) _speakGameObject.SetActive(false); });
        }
    }
}
