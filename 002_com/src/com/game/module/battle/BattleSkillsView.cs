/*
 * Drives the battle skill bar. It binds the attack, four skill, roll and pet buttons under the
 * "jineng" node, and the two-skill panel under "jineng_change" that is shown while the player's
 * body is changed. Presses go to the player's SkillController or AttackController. Each frame,
 * Update reads the controller's cooldown arrays to fill CD shades and countdown labels, and
 * repeats attack commands while the attack button is held. Icons come from an atlas loaded once,
 * and SkillMode data updates and body changes re-run SetSkillIcon. On the first guide map, a
 * tutorial path uses monsterWave, the guide stage shared with BattleView, and GuideSkillOpen to
 * unlock buttons one by one and fire guide steps.
 */
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.battle.view;
using com.game.module.effect;
using com.game.module.fight.vo;
using com.game.module.Guide;
using com.game.module.Guide.GuideLogic;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using com.game.ui;
using com.game.utils;
using com.game.vo;
using com.net.debug;
using com.u3d.bases.controller;
using com.u3d.bases.debug;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Holoville.HOTween;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace com.game.module.battle
{
	public class BattleSkillsView : SimpleView
	{
		public GameObject skillObj;

		private GameObject skillObjChange;

		private UILabel[] _skillCdTimeLabelsChange;

		private GameObject _skill1CdChange;

		private UILabel _skill1CdTimeLabelChange;

		private UISprite _skill1IconChange;

		private GameObject _skill2CdChange;

		private UILabel _skill2CdTimeLabelChange;

		private UISprite _skill2IconChange;

		private Button _btnAttackChange;

		private Button _btnSkill1Change;

		private Button _btnSkill2Change;

		private UISprite _normalAttackIconChange;

		private UISprite[] _skillIconsChange;

		private UISlider sliderChange;

		private Button _btnAttack;

		private Button _btnSkill1;

		private Button _btnSkill2;

		private Button _btnSkill3;

		private Button _btnSkill4;

		private Button _btnSkillRoll;

		public PetSkillItem[] btnSkillTrumpArr;

		public PetSkillItem btnSkillTrump;

		public PetSkillItem btnSkillTrump2;

		private GameObject _skill1Cd;

		private UILabel _skill1CdTimeLabel;

		private UISprite _skill1Icon;

		private GameObject _skill2Cd;

		private UILabel _skill2CdTimeLabel;

		private UISprite _skill2Icon;

		private GameObject _skill3Cd;

		private UILabel _skill3CdTimeLabel;

		private UISprite _skill3Icon;

		private GameObject _skill4Cd;

		private UILabel _skill4CdTimeLabel;

		private UISprite _skill4Icon;

		private GameObject[] _skillCdGameObjects;

		private Button[] _skillButtons;

		private UILabel[] _skillCdTimeLabels;

		private UISprite[] _skillIcons;

		private UISprite _normalAttackIcon;

		private GameObject _skillRollCd;

		private UILabel _skillRollCdTimeLabel;

		private UISprite _skillRollIcon;

		private Vector3[] _skillOldPositions;

		private Vector3[] _skillNewPositions;

		private MeAiController _meAiController;

		/// <summary>
		/// Usable flags by bar slot. SetSkillIcon fills slots 0 to 3 for the four skill buttons,
		/// MeChangeBody reuses slots 0 and 1 for the changed-body skills, and CallSkill maps
		/// useIndex 1..4 to slots 0..3.
		/// </summary>
		private bool[] _canUse = new bool[5];

		/// <summary>
		/// Per-slot cooldown flags for the four skills and roll, where slot i matches controller
		/// index i + 4. A flag is raised when a cooldown has just started and cleared when it runs
		/// out.
		/// </summary>
		private bool[] _isIncd = new bool[5];

		/// <summary>
		/// True while doChangeSkillState has a 0.01 s timer pending. The timer handle below is kept
		/// so LoadSkillIcon can cancel it.
		/// </summary>
		private bool _isChangingState;

		private vp_Timer.Handle _changingStateHandle;

		/// <summary>
		/// Skill bar mode: 1 is the normal state with the attack button enabled, and 2 is the
		/// half-auto state with it disabled.
		/// </summary>
		private int _skillButtonState = 1;

		/// <summary>
		/// Button the tutorial currently points at. It is cleared when the player presses that
		/// button.
		/// </summary>
		public GameObject _currentGuideSkillBtn;

		private UIAtlas _skillAtlas;

		private bool _isAttack;

		/// <summary>
		/// Time.time of the last attack command issued by Update, used to space repeated attacks
		/// 0.12 s apart while the button is held.
		/// </summary>
		private float _lastAttackCommandTime;

		/// <summary>
		/// Guide skill index queued for CheckShowGuide; -1 means nothing is queued.
		/// </summary>
		public int toShowSkill = -1;

		/// <summary>
		/// Number of tutorial monster waves CanRefreshMonster has released on the first guide map.
		/// ShowSkillGuide uses it to pick the button to teach.
		/// </summary>
		private int monsterWave;

		public BattleMpBottle mpBottle;

		/// <summary>
		/// The guide stage is stored on BattleView, so this view and BattleView read and write the
		/// same value.
		/// </summary>
		private int _guideStage
		{
			get
			{
				return Singleton<BattleView>.Instance._guideStage;
			}
			set
			{
				Singleton<BattleView>.Instance._guideStage = value;
			}
		}

		/// <summary>
		/// Finds every widget by path and wires the handlers. Order matters: InitSkillIcon reads
		/// the icons and btnSkillTrump, so it runs after they are found. The arrays built
		/// afterwards keep the same slot order: skills 1 to 4, then roll.
		/// </summary>
		protected override void Init()
		{
			skillObj = FindChild("jineng");
			skillObjChange = FindChild("jineng_change");
			_skill1CdChange = FindChild("jineng_change/btn_jineng2/CD/CD_shade");
			_skill1CdTimeLabelChange = FindInChild<UILabel>("jineng_change/btn_jineng2/CD/txt");
			_skill1IconChange = FindInChild<UISprite>("jineng_change/btn_jineng2/icon");
			_skill2CdChange = FindChild("jineng_change/btn_jineng3/CD/CD_shade");
			_skill2CdTimeLabelChange = FindInChild<UILabel>("jineng_change/btn_jineng3/CD/txt");
			_skill2IconChange = FindInChild<UISprite>("jineng_change/btn_jineng3/icon");
			_btnAttackChange = FindInChild<Button>("jineng_change/btn_bigjineng");
			_btnSkill1Change = FindInChild<Button>("jineng_change/btn_jineng2");
			_btnSkill2Change = FindInChild<Button>("jineng_change/btn_jineng3");
			_normalAttackIconChange = FindInChild<UISprite>("jineng_change/btn_bigjineng/icon");
			sliderChange = FindInChild<UISlider>("jineng_change/silder");
			// The changed-body slider starts full; MeChangeBody refills it and tweens it down.
			sliderChange.value = 1f;
			_skillCdTimeLabelsChange = new UILabel[2]
			{
				_skill1CdTimeLabelChange,
				_skill2CdTimeLabelChange
			};
			_btnAttackChange.onPress += CallAttack;
			// Changed-body buttons send controller slots 1 and 2 directly, with no usable-slot
			// check.
			_btnSkill1Change.onClick += delegate(GameObject temp)
			{
                CallSkillChange(temp, 1);
			};
			_btnSkill2Change.onClick += delegate(GameObject temp)
			{
                CallSkillChange(temp, 2);
			};
			_skillIconsChange = new UISprite[2]
			{
				_skill1IconChange,
				_skill2IconChange
			};
			_btnSkill1 = FindInChild<Button>("jineng/btn_jineng1");
			_btnSkill2 = FindInChild<Button>("jineng/btn_jineng2");
			_btnSkill3 = FindInChild<Button>("jineng/btn_jineng3");
			_btnSkill4 = FindInChild<Button>("jineng/btn_jineng4");
			_btnSkillRoll = FindInChild<Button>("jineng/btn_jineng_roll");
			_btnAttack = FindInChild<Button>("jineng/btn_bigjineng");
			btnSkillTrump = new PetSkillItem();
			btnSkillTrump.buildView(FindChild("jineng/btn_jinent_trump"));
			btnSkillTrump2 = new PetSkillItem();
			btnSkillTrump2.buildView(FindChild("jineng/btn_jinent_trump2"));
			btnSkillTrumpArr = new PetSkillItem[2]
			{
				btnSkillTrump,
				btnSkillTrump2
			};

			_btnSkill1.NotNotifyClickStatic = _btnAttack.NotNotifyClickStatic = _btnSkillRoll.NotNotifyClickStatic =
				_btnSkill4.NotNotifyClickStatic = _btnSkill3.NotNotifyClickStatic = _btnSkill2.NotNotifyClickStatic = true;

			// Each skill button passes its controller slot (4 to 7) and its bar position (1 to 4).
			// CallSkill uses the position to read _canUse.
			_btnSkill1.onClick += delegate(GameObject temp)
			{
				CallSkill(temp, 4, 1);
			};
			_btnSkill2.onClick += delegate(GameObject temp)
			{
				CallSkill(temp, 5, 2);
			};
			_btnSkill3.onClick += delegate(GameObject temp)
			{
				CallSkill(temp, 6, 3);
			};
			_btnSkill4.onClick += delegate(GameObject temp)
			{
				CallSkill(temp, 7, 4);
			};
			btnSkillTrump.OnClick = CallTrumpSkill;
			btnSkillTrump2.OnClick = CallTrumpSkill;
			// Attack uses onPress rather than onClick, so holding the button keeps _isAttack true
			// and Update keeps repeating the attack.
			_btnAttack.onPress += CallAttack;
			_btnSkillRoll.onClick += CallRollSkill;
			_skill1Cd = FindChild("jineng/btn_jineng1/CD/CD_shade");
			_skill2Cd = FindChild("jineng/btn_jineng2/CD/CD_shade");
			_skill3Cd = FindChild("jineng/btn_jineng3/CD/CD_shade");
			_skill4Cd = FindChild("jineng/btn_jineng4/CD/CD_shade");
			_skill1CdTimeLabel = FindChild("jineng/btn_jineng1/CD/txt").GetComponent<UILabel>();
			_skill2CdTimeLabel = FindChild("jineng/btn_jineng2/CD/txt").GetComponent<UILabel>();
			_skill3CdTimeLabel = FindChild("jineng/btn_jineng3/CD/txt").GetComponent<UILabel>();
			_skill4CdTimeLabel = FindChild("jineng/btn_jineng4/CD/txt").GetComponent<UILabel>();
			_skill1Icon = FindChild("jineng/btn_jineng1/icon").GetComponent<UISprite>();
			_skill2Icon = FindChild("jineng/btn_jineng2/icon").GetComponent<UISprite>();
			_skill3Icon = FindChild("jineng/btn_jineng3/icon").GetComponent<UISprite>();
			_skill4Icon = FindChild("jineng/btn_jineng4/icon").GetComponent<UISprite>();
			_normalAttackIcon = FindChild("jineng/btn_bigjineng/icon").GetComponent<UISprite>();
			_skillRollCd = FindChild("jineng/btn_jineng_roll/CD/CD_shade");
			_skillRollCdTimeLabel = FindChild("jineng/btn_jineng_roll/CD/txt").GetComponent<UILabel>();
			_skillRollIcon = FindChild("jineng/btn_jineng_roll/icon").GetComponent<UISprite>();
			InitSkillIcon();
			_skillCdGameObjects = new GameObject[5]
			{
				_skill1Cd,
				_skill2Cd,
				_skill3Cd,
				_skill4Cd,
				_skillRollCd
			};
			_skillButtons = new Button[4]
			{
				_btnSkill1,
				_btnSkill2,
				_btnSkill3,
				_btnSkill4
			};
			_skillCdTimeLabels = new UILabel[5]
			{
				_skill1CdTimeLabel,
				_skill2CdTimeLabel,
				_skill3CdTimeLabel,
				_skill4CdTimeLabel,
				_skillRollCdTimeLabel
			};

			mpBottle = new BattleMpBottle();
			mpBottle.buildView(FindChild("jineng/btn_MP"));
		}

		/// <summary>
		/// Called after the view opens. It refreshes the icons, then on a normal map shows the
		/// regular bar, since MeChangeBody(false) also re-runs SetSkillIcon. On an IsZiFu map both
		/// skill panels stay hidden.
		/// </summary>
		public void HandleAfterOpenView()
		{
			LoadSkillIcon();
			if (!AppMap.Instance.mapParser.IsZiFu)
			{
				MeChangeBody(false);
			}
			else
			{
				skillObjChange.SetActive(false);
				skillObj.SetActive(false);
			}

			mpBottle.Show();
		}

		/// <summary>
		/// Simulates releasing the attack button so that a held attack stops.
		/// </summary>
		public void ResetUi()
		{
			_btnAttack.onPress(_btnAttack.gameObject, false);
		}

		/// <summary>
		/// Does nothing on IsZiFu maps. Otherwise it cancels any pending mode switch and returns to
		/// state 1. When not in half-auto, it moves the buttons back to the positions saved by
		/// InitSkillIcon. Icons are set now if the atlas is loaded, or by LoadAtlas once loading
		/// finishes.
		/// </summary>
		private void LoadSkillIcon()
		{
			if (AppMap.Instance.mapParser.IsZiFu)
			{
				return;
			}
			if (_isChangingState)
			{
				_isChangingState = false;
				if (_changingStateHandle != null)
				{
					_changingStateHandle.Cancel();
					_changingStateHandle = null;
				}
			}
			_skillButtonState = 1;
			if (!Singleton<BattleMode>.Instance.IsHalfAutoSystem)
			{
				for (int i = 0; i < _skillIcons.Length; i++)
				{
					_skillIcons[i].transform.parent.transform.localPosition = _skillOldPositions[i];
				}
				// Slot 5 of the saved positions holds the pet button's parent.
				btnSkillTrump._skillTrumpIcon.transform.parent.transform.localPosition = _skillOldPositions[5];
				NGUITools.SetActive(Singleton<BattleView>.Instance.HalfEntrustBtn.highLight, false);
				_btnAttack.SetActive(true);
			}
			if (_skillAtlas == null)
			{
                Singleton<AtlasManager>.Instance.LoadAtlasHold("UI/Icon/CommonIcon/CommonIconHold.assetbundle", "CommonIcon", LoadAtlas, true);
			}
			else
			{
				SetSkillIcon();
			}
		}

		/// <summary>
		/// Fills the normal bar from the skills equipped in SkillMode and copies them into the
		/// controller's LearnedSkillList slots 4 to 7, the slots CallSkill's numbers point at.
		/// Skipped while the controller is missing, while the body is changed, or on IsZiFu maps.
		/// </summary>
		private void SetSkillIcon()
		{
			if (AppMap.Instance.me == null || AppMap.Instance.me.Controller == null || AppMap.Instance.me.Controller.SkillController == null)
			{
				return;
			}

			if (AppMap.Instance.me.ChangedBody || AppMap.Instance.mapParser.IsZiFu)
			{
				return;
			}
			_skillRollIcon.spriteName = MeVo.instance.job + "0000";
			string text = MeVo.instance.job + "000";

		    _normalAttackIconChange.spriteName = text;
		    _normalAttackIcon.spriteName = text;
			uint[] usedSkill = Singleton<SkillMode>.Instance.GetUsedSkill();
			// On the first guide map, the equipped skills are replaced by entries 4 to 7 of the
			// role's comma-separated SkillList, so that list needs at least eight entries.
			if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
			{
				string[] valueListFromString = StringUtils.GetValueListFromString(MeVo.instance.SysRoleBaseInfo.SkillList, ',');
				for (int i = 0; i < 4; i++)
				{
					usedSkill[i] = uint.Parse(valueListFromString[i + 4]);
				}
			}
			List<uint> learnedSkillList = AppMap.Instance.me.Controller.SkillController.LearnedSkillList;
			for (int j = 4; j < 8; j++)
			{
				learnedSkillList[j] = usedSkill[j - 4];
			}
			_skillRollIcon.atlas = _skillAtlas;
			_normalAttackIcon.atlas = _skillAtlas;
			for (int k = 0; k < 4; k++)
			{
				UISprite uISprite = _skillIcons[k];
				uISprite.atlas = _skillAtlas;
				// A slot with skill id 0 is empty: it shows the lock sprite and is marked
				// unusable, so CallSkill ignores its button.
				if (usedSkill[k] != 0)
				{
					SysSkillBaseVo dataById = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(usedSkill[k]);
					uISprite.spriteName = dataById.icon.ToString(CultureInfo.InvariantCulture);
					_canUse[k] = true;
				}
				else
				{
					_canUse[k] = false;
					uISprite.spriteName = "suo23";
				}
			}
			// Total cooldowns are recomputed after the learned list changes, because Update
			// divides by them.
			AppMap.Instance.me.Controller.SkillController.InitTotalCdTime();
			List<PetDisplay> petList = AppMap.Instance.me.PetList;
			// All pet buttons are hidden first, then pet l drives button l. A null pet, or being
			// on the first guide map, keeps that button hidden.
			PetSkillItem[] array = btnSkillTrumpArr;
			foreach (PetSkillItem petSkillItem in array)
			{
				petSkillItem.Hide();
			}
			for (int l = 0; l < petList.Count; l++)
			{
				PetDisplay petDisplay = petList[l];
				PetSkillItem petSkillItem2 = btnSkillTrumpArr[l];
				if (petDisplay == null || Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
				{
					petSkillItem2.Hide();
				}
				else
				{
					petSkillItem2.UpdateIcon(petDisplay, _skillAtlas);
				}
			}
		}

		/// <summary>
		/// Per-frame work: updates the MP bottle and the changed-body panel. While the normal bar
		/// is shown, it redraws cooldowns and pet buttons. Finally it handles a held attack.
		/// </summary>
		public void Update()
		{
		    if (mpBottle != null)
		        mpBottle.Update();
		    UpdateChangeBodySkill();
			if (skillObj.activeSelf)
			{
				float[] leftCdTimes = AppMap.Instance.me.Controller.SkillController.LeftCdTimes;
				float[] leftCdTimeRadio = AppMap.Instance.me.Controller.SkillController.LeftCdTimeRadio;
				float[] totalCdTimes = AppMap.Instance.me.Controller.SkillController.TotalCdTimes;
				float[] totalCdTimeRadio = AppMap.Instance.me.Controller.SkillController.TotalCdTimeRadio;
				int[] skillMpCost = AppMap.Instance.me.Controller.SkillController.SkillMpCost;
				// Shade fill is left / total / totalRadio. For example, 3 s left of a 6 s cooldown
				// with ratio 1 gives 0.5.
				_skill1Cd.GetComponent<UISprite>().fillAmount = leftCdTimes[4] / totalCdTimes[4] / totalCdTimeRadio[4];
				_skill2Cd.GetComponent<UISprite>().fillAmount = leftCdTimes[5] / totalCdTimes[5] / totalCdTimeRadio[5];
				_skill3Cd.GetComponent<UISprite>().fillAmount = leftCdTimes[6] / totalCdTimes[6] / totalCdTimeRadio[6];
				_skill4Cd.GetComponent<UISprite>().fillAmount = leftCdTimes[7] / totalCdTimes[7] / totalCdTimeRadio[7];
				_skillRollCd.GetComponent<UISprite>().fillAmount = leftCdTimes[8] / totalCdTimes[8] / totalCdTimeRadio[8];
				for (int i = 0; i < 5; i++)
				{
					// A cooldown within 0.2 s of its full length has just started. It stays
					// flagged until it reaches zero.
					if (leftCdTimes[i + 4] > totalCdTimes[i + 4] - 0.2f && totalCdTimes[i + 4] > 0f)
					{
						_isIncd[i] = true;
					}
					if (_isIncd[i] && leftCdTimes[i + 4] <= 0f)
					{
						_isIncd[i] = false;
					}
					if (leftCdTimes[i + 4] > 0f)
					{
						// The countdown label shows only when the left ratio is exactly 1. The
						// text rounds up, so 2.3 s left reads 3.
						if (leftCdTimeRadio[i + 4] != 1f)
						{
							_skillCdTimeLabels[i].gameObject.SetActive(false);
						}
						else
						{
							_skillCdTimeLabels[i].gameObject.SetActive(true);
							_skillCdTimeLabels[i].text = (int)(leftCdTimes[i + 4] + 1f) + string.Empty;
						}
					}
					else
					{
						// Once the cooldown is over, the shade stays full if current MP is below
						// the skill's MP cost and clears otherwise. The shade therefore also
						// signals missing MP.
						_skillCdGameObjects[i].GetComponent<UISprite>().fillAmount = (((long)MeVo.instance.CurMp < skillMpCost[i + 4]) ? 1u : 0u);
						_skillCdTimeLabels[i].gameObject.SetActive(false);
					}
				}
				List<PetDisplay> petList = AppMap.Instance.me.PetList;
				PetSkillItem[] array = btnSkillTrumpArr;
				foreach (PetSkillItem petSkillItem in array)
				{
					petSkillItem.Hide();
				}
				for (int j = 0; j < petList.Count; j++)
				{
					PetDisplay petDisplay = petList[j];
					PetSkillItem petSkillItem2 = btnSkillTrumpArr[j];
					// Pets without a controller are skipped and stay hidden from the loop above.
					// Dead pets (HP 0 or less), and any pet on the first guide map, also have
					// their button hidden.
					if (petDisplay.Controller == null)
					{
						continue;
					}
					if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId) || petDisplay.GetMeVoByType<TrumpVo>().CurHp <= 0)
					{
						petSkillItem2.Hide();
					}
					else
					{
						petSkillItem2.Show();
						petSkillItem2.UpdateCD(petDisplay);
					}
				}
			}
			// While attack is held, a command goes out at most once per 0.12 s, and only while the
			// player's HP is above 0.
			if (!_isAttack || !(Time.time - _lastAttackCommandTime > 0.12f) || MeVo.instance.CurHp <= 0uL)
			{
				return;
			}
			if (_meAiController == null)
			{
				_meAiController = (AppMap.Instance.me.Controller.AiController as MeAiController);
			}
			ActionVo actionVo = new ActionVo();
			actionVo.ActionType = "attack";
			// A manual attack in auto mode turns the AI off first.
			if (_meAiController != null && Singleton<BattleMode>.Instance.IsAutoSystem)
			{
				_meAiController.SetAi(false);
			}
			AppMap.Instance.me.Controller.AttackController.AddAttackList(actionVo, false);
			_lastAttackCommandTime = Time.time;
			StatisLog.MeStartAttack();
		}

		/// <summary>
		/// Subscribes to SkillMode updates while registered. OnRemove undoes this, so each
		/// registration must be paired with a removal.
		/// </summary>
		protected override void OnRegiest()
		{
			Singleton<SkillMode>.Instance.dataUpdated += UpdateSkillPos;
            mpBottle.Show();
        }

		protected override void OnRemove()
		{
			Singleton<SkillMode>.Instance.dataUpdated -= UpdateSkillPos;
            mpBottle.Hide();
        }

		/// <summary>
		/// Collects the five icon sprites and saves the start positions of their buttons, plus the
		/// pet button's in slot 5. The alternative layout stacks slots 0 to 4 at x -50.6 with y =
		/// 46 + 83 * j, giving 46, 129, 212, 295 and 378. Slot 5 then takes the 378 position, and
		/// slot 4 moves to (-137.6, 46).
		/// </summary>
		private void InitSkillIcon()
		{
			_skillIcons = new UISprite[5]
			{
				_skill1Icon,
				_skill2Icon,
				_skill3Icon,
				_skill4Icon,
				_skillRollIcon
			};
			string text = MeVo.instance.job + "000";
            _normalAttackIconChange.spriteName = text;
		    _normalAttackIcon.spriteName = text;
			_skillRollIcon.spriteName = MeVo.instance.job + "00";
			_skillOldPositions = new Vector3[6];
			_skillNewPositions = new Vector3[6];
			for (int i = 0; i < _skillIcons.Length; i++)
			{
				_skillOldPositions[i] = _skillIcons[i].transform.parent.transform.localPosition;
			}
			_skillOldPositions[5] = btnSkillTrump._skillTrumpIcon.transform.parent.transform.localPosition;
			for (int j = 0; j < _skillIcons.Length; j++)
			{
				_skillNewPositions[j] = new Vector3(-50.6f, 46f + (float)(83 * j), 0f);
			}
			_skillNewPositions[5] = _skillNewPositions[4];
			_skillNewPositions[4] = new Vector3(-137.6f, 46f, 0f);
		}

		/// <summary>
		/// Switches between state 1 (normal) and state 2 (half-auto) to match BattleMode. The
		/// switch happens after a 0.01 s timer, and _isChangingState blocks a second request until
		/// it fires. The callback calls this method again: it returns at once if the mode still
		/// matches, or starts the reverse switch if the mode flipped in the meantime.
		/// </summary>
		public void doChangeSkillState()
		{
			if (Singleton<BattleMode>.Instance.IsHalfAutoSystem)
			{
				if (_skillButtonState != 1 || _isChangingState)
				{
					return;
				}
				_isChangingState = true;
				_changingStateHandle = new vp_Timer.Handle();
				setAttackBtnEnable(_btnAttack, false);
				vp_Timer.In(0.01f, delegate
				{
					_changingStateHandle = null;
					_skillButtonState = 2;
					_isChangingState = false;
					doChangeSkillState();
				}, _changingStateHandle);
			}
			else
			{
				if (_skillButtonState != 2 || _isChangingState)
				{
					return;
				}
				_isChangingState = true;
				_changingStateHandle = new vp_Timer.Handle();
				setAttackBtnEnable(_btnAttack, true);
				vp_Timer.In(0.01f, delegate
				{
					_changingStateHandle = null;
					_skillButtonState = 1;
					_isChangingState = false;
					// Returning to normal re-applies the guide open or lock state to the attack
					// button after it was enabled above.
					ShowSkillByGuide(_btnAttack, true, 0);
					doChangeSkillState();
				}, _changingStateHandle);
			}
		}

		/// <summary>
		/// Picks as tutorial target the first checked button whose cooldown has run out. Map phase
		/// 1 checks controller slots 4 and 5, then 8; other phases check slots 6 to 8.
		/// </summary>
		private void GetCanUseSkillBtn()
		{
			float[] leftCdTimes = AppMap.Instance.me.Controller.SkillController.LeftCdTimes;
			if (MapMode.CUR_MAP_PHASE == 1)
			{
				for (int i = 1; i < 3; i++)
				{
					if (leftCdTimes[i + 3] <= 0f)
					{
						_currentGuideSkillBtn = _skillButtons[i - 1].gameObject;
						return;
					}
				}
				if (leftCdTimes[8] <= 0f)
				{
					_currentGuideSkillBtn = _skillButtons[4].gameObject;
				}
			}
			else
			{
				for (int j = 3; j < 6; j++)
				{
					if (leftCdTimes[j + 3] <= 0f)
					{
						_currentGuideSkillBtn = _skillButtons[j - 1].gameObject;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Called on skill and attack presses. If the pressed button is the tutorial target, the
		/// target is cleared and the guide text hidden.
		/// </summary>
		public void CheckGuideSkill(GameObject go)
		{
			if (_currentGuideSkillBtn != null && go == _currentGuideSkillBtn.gameObject)
			{
				_currentGuideSkillBtn = null;
				ShowGuideText(false);
			}
		}

		/// <summary>
		/// Swaps between the normal bar and the changed-body panel, and stops any held attack. When
		/// changing, the skill icons come from LearnedSkillList slots 1 and 2 and the attack icon
		/// from slot 0, each with a "00" suffix. The slider is refilled and handed to TweenSlider
		/// with the given time and target 0. Changing back rebuilds the normal bar through
		/// SetSkillIcon.
		/// </summary>
		public void MeChangeBody(bool value, float time = 0f)
		{
			_isAttack = false;
			skillObjChange.SetActive(value);
			skillObj.SetActive(!value);
			if (value)
			{
				List<uint> learnedSkillList = AppMap.Instance.me.Controller.SkillController.LearnedSkillList;
				for (int i = 0; i < 2; i++)
				{
					UISprite uISprite = _skillIconsChange[i];
					uISprite.atlas = _skillAtlas;
					if (learnedSkillList[i + 1] != 0)
					{
						SysSkillBaseVo dataById = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(learnedSkillList[i + 1]);
						uISprite.spriteName = dataById.icon.ToString(CultureInfo.InvariantCulture) + "00";
						_canUse[i] = true;
					}
					else
					{
						_canUse[i] = false;
						uISprite.spriteName = "suo23";
					}
				}
				AppMap.Instance.me.Controller.SkillController.InitTotalCdTime();
				UISprite uISprite2 = NGUITools.FindInChild<UISprite>(_btnAttackChange.gameObject, "icon");
				uISprite2.atlas = _skillAtlas;
				SysSkillBaseVo dataById2 = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(learnedSkillList[0]);
				uISprite2.spriteName = dataById2.icon.ToString(CultureInfo.InvariantCulture) + "00";
				sliderChange.value = 1f;
				TweenSlider.Begin(sliderChange.gameObject, time, 0f);
			}
			else
			{
				SetSkillIcon();
			}
		}

		/// <summary>
		/// Same cooldown display as Update, but for changed-body slots 1 and 2. The fill ignores
		/// the total ratio and no MP check is made.
		/// </summary>
		private void UpdateChangeBodySkill()
		{
			if (skillObjChange.activeSelf)
			{
				float[] leftCdTimes = AppMap.Instance.me.Controller.SkillController.LeftCdTimes;
				float[] leftCdTimeRadio = AppMap.Instance.me.Controller.SkillController.LeftCdTimeRadio;
				float[] totalCdTimes = AppMap.Instance.me.Controller.SkillController.TotalCdTimes;
				_skill1CdChange.GetComponent<UISprite>().fillAmount = leftCdTimes[1] / totalCdTimes[1];
				_skill2CdChange.GetComponent<UISprite>().fillAmount = leftCdTimes[2] / totalCdTimes[2];
				for (int i = 0; i < 2; i++)
				{
					if (leftCdTimes[i + 1] > 0f)
					{
						if (leftCdTimeRadio[i + 1] != 1f)
						{
							_skillCdTimeLabelsChange[i].gameObject.SetActive(false);
							continue;
						}
						_skillCdTimeLabelsChange[i].gameObject.SetActive(true);
						_skillCdTimeLabelsChange[i].text = (int)(leftCdTimes[i + 1] + 1f) + string.Empty;
					}
					else
					{
						_skillCdTimeLabelsChange[i].gameObject.SetActive(false);
					}
				}
			}
		}

		/// <summary>
		/// Reacts only to SkillMode's own events with code 1 or 3.
		/// </summary>
		private void UpdateSkillPos(object sender, int code)
		{
			if (sender == Singleton<SkillMode>.Instance && (code == 3 || code == 1))
			{
				SetSkillIcon();
			}
		}

		/// <summary>
		/// Only the first loaded atlas is kept; later callbacks are ignored.
		/// </summary>
		private void LoadAtlas(UIAtlas atlas)
		{
			if (_skillAtlas == null)
			{
				_skillAtlas = atlas;
				SetSkillIcon();
			}
		}

		/// <summary>
		/// Index 1 to 4 points at that skill button and 5 at roll. Any other value picks by
		/// monsterWave: wave 1 is attack, waves 2 to 4 are skill buttons 1 to 3, and anything else
		/// is skill 4. Roll unlocks at once. Other buttons first get a UI effect at their position
		/// and unlock 0.3 s after the effect is created.
		/// </summary>
		public void ShowSkillGuide(int index)
		{
			ShowGuideText(false);

			int skillIndex = 0;
			if (index <= 0 || index > 5)
			{
				if (monsterWave == 1)
				{
					skillIndex = 0;
				}
				else if (monsterWave == 2)
				{
					skillIndex = 1;
				}
				else if (monsterWave == 3)
				{
					skillIndex = 2;
				}
				else if (monsterWave == 4)
				{
					skillIndex = 3;
				}
				else
				{
					skillIndex = 4;
				}
				_currentGuideSkillBtn = GetSkillBtnByIndex(skillIndex).gameObject;
			}
			else
			{
				if (index == 5)
				{
					_currentGuideSkillBtn = _btnSkillRoll.gameObject;
				}
				else
				{
					_currentGuideSkillBtn = _skillButtons[index - 1].gameObject;
				}
				skillIndex = index;
			}
			if (_currentGuideSkillBtn == _btnSkillRoll.gameObject)
			{
				ButtonFlyCallBack(skillIndex);
			}
			else
			{
				EffectMgr.Instance.CreateUIEffect("30059", _currentGuideSkillBtn.transform.position, null, true, delegate(GameObject effectObj)
				{
					SkillOpenEffectCreatedCallback(effectObj, skillIndex);
				});
			}
		}

		/// <summary>
		/// Guide numbering: 0 is attack and 1 to 4 are the skill buttons; any other value falls
		/// through to skill 4.
		/// </summary>
		private Button GetSkillBtnByIndex(int skillIndex)
		{
			if (skillIndex == 0)
			{
				return _btnAttack;
			}
			if (skillIndex == 1)
			{
				return _btnSkill1;
			}
			if (skillIndex == 2)
			{
				return _btnSkill2;
			}
			if (skillIndex == 3)
			{
				return _btnSkill3;
			}
			return _btnSkill4;
		}

		private void SkillOpenEffectCreatedCallback(GameObject effectObj, int skillIndex)
		{
			vp_Timer.In(0.3f, delegate
			{
				ButtonFlyCallBack(skillIndex);
			});
		}

		/// <summary>
		/// Unlocks every guide index below skillIndex that is still locked, so skipping ahead
		/// leaves no earlier button locked. Roll (5) is excluded by the early return.
		/// </summary>
		private void CheckLowSkillOpen(int skillIndex)
		{
			if (skillIndex > 4)
			{
				return;
			}
			for (int i = 0; i < skillIndex; i++)
			{
				if (!Singleton<GuideSkillOpen>.Instance.IsSkillOpen(i))
				{
					Singleton<GuideSkillOpen>.Instance.SetSkillOpen(i, 1);
					ShowSkillByGuide(GetSkillBtnByIndex(i), true, i);
				}
			}
		}

		/// <summary>
		/// Unlocks the index, moves the target button to the world origin, and plays a yoyo
		/// sequence. The scale doubles over 0.5 s, then returns to the saved scale over 0.5 s after
		/// a 0.5 s delay.
		/// </summary>
		private void ShowButtonFly(int index)
		{
			Singleton<GuideSkillOpen>.Instance.SetSkillOpen(index, 1);
			if (!(_currentGuideSkillBtn == null))
			{
				_currentGuideSkillBtn.SetActive(true);
				ShowSkillByGuide(_currentGuideSkillBtn.GetComponent<Button>(), true, index);
				Vector3 localScale = _currentGuideSkillBtn.transform.localScale;
				Vector3 skillTargetPos = GetSkillTargetPos(_currentGuideSkillBtn);
				_currentGuideSkillBtn.transform.position = Vector3.zero;
				Sequence sequence = new Sequence(new SequenceParms().Loops(1, LoopType.Yoyo));
				sequence.Append(HOTween.To(_currentGuideSkillBtn.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(localScale.x * 2f, localScale.y * 2f, localScale.z * 2f))));
				sequence.Append(HOTween.To(_currentGuideSkillBtn.transform, 0.5f, new TweenParms().Prop("localScale", localScale).Delay(0.5f)));
				sequence.Play();
			}
		}

		/// <summary>
		/// Returns the local position of the given button; unknown objects fall back to the attack
		/// button's position.
		/// </summary>
		private Vector3 GetSkillTargetPos(GameObject guideObj)
		{
			if (guideObj == _btnAttack.gameObject)
			{
				return _btnAttack.gameObject.transform.localPosition;
			}
			if (guideObj == _btnSkillRoll.gameObject)
			{
				return _btnSkillRoll.gameObject.transform.localPosition;
			}
			for (int i = 0; i < _skillButtons.Length; i++)
			{
				if (guideObj == _skillButtons[i].gameObject)
				{
					return _skillButtons[i].gameObject.transform.localPosition;
				}
			}
			return _btnAttack.gameObject.transform.localPosition;
		}

		/// <summary>
		/// Marks the index open, unlocks earlier indexes, shows the target, closes the guide view
		/// and fires the guide step tied to that button. Skills 2 to 4 use different steps on the
		/// first guide map than elsewhere. Any other target, such as roll, only hides the guide
		/// text.
		/// </summary>
		private void ButtonFlyCallBack(int index)
		{
			Singleton<GuideSkillOpen>.Instance.SetSkillOpen(index, 1);
			if (!(_currentGuideSkillBtn == null))
			{
				_currentGuideSkillBtn.SetActive(true);
				CheckLowSkillOpen(index);
				ShowSkillByGuide(_currentGuideSkillBtn.GetComponent<Button>(), true, index);
				Singleton<GuideView>.Instance.CloseView();
				if (_currentGuideSkillBtn == _btnAttack.gameObject)
				{
					GuideBase.TriggerGuideForTest(101);
				}
				else if (_currentGuideSkillBtn == _btnSkill1.gameObject)
				{
					GuideBase.TriggerGuideForTest(102);
				}
				else if (_currentGuideSkillBtn == _btnSkill2.gameObject)
				{
					if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
					{
						GuideBase.TriggerGuideForTest(103);
					}
					else
					{
						GuideBase.TriggerGuideForTest(106);
					}
				}
				else if (_currentGuideSkillBtn == _btnSkill3.gameObject)
				{
					if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
					{
						GuideBase.TriggerGuideForTest(104);
					}
					else
					{
						GuideBase.TriggerGuideForTest(107);
					}
				}
				else if (_currentGuideSkillBtn == _btnSkill4.gameObject)
				{
					if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
					{
						GuideBase.TriggerGuideForTest(105);
					}
					else
					{
						GuideBase.TriggerGuideForTest(108);
					}
				}
				else
				{
					ShowGuideText(false);
				}
			}
		}

		/// <summary>
		/// Tells whether the next monster wave may spawn. Off the first guide map it always may,
		/// and before the guide starts (stage 0 or less) it may not. After five waves, or while
		/// guideSkillId is not -1, it may. Otherwise it releases attack, counts a wave, queues the
		/// skill to teach and returns false. Wave 1 queues 0 and waves 2 to 5 queue 4 to 7,
		/// matching the skill buttons' controller slots.
		/// </summary>
		public bool CanRefreshMonster()
		{
            if (!Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
            {
                return true;
            }
		    if (_guideStage <= 0)
		        return false;
            if (monsterWave > 5 || Singleton<GuideSkillOpen>.Instance.guideSkillId != -1)
            {
                return true;
            }
            _btnAttack.onPress(_btnAttack.gameObject, false);
		    monsterWave++;
		    if (monsterWave == 1)
		    {
		        Singleton<GuideSkillOpen>.Instance.guideSkillId = 0;
		    }
		    else if (monsterWave == 2)
		    {
		        Singleton<GuideSkillOpen>.Instance.guideSkillId = 4;
		    }
		    else if (monsterWave == 3)
		    {
		        Singleton<GuideSkillOpen>.Instance.guideSkillId = 5;
		    }
		    else if (monsterWave == 4)
		    {
		        Singleton<GuideSkillOpen>.Instance.guideSkillId = 6;
		    }
		    else if (monsterWave == 5)
		    {
		        Singleton<GuideSkillOpen>.Instance.guideSkillId = 7;
		    }
		    return false;
		}

		/// <summary>
		/// Applies the guide lock state to all six buttons, using guide indexes 0 to 5.
		/// </summary>
		private void ShowSkillBtn(bool value)
		{
			ShowSkillByGuide(_btnAttack, value, 0);
			ShowSkillByGuide(_btnSkill1, value, 1);
			ShowSkillByGuide(_btnSkill2, value, 2);
			ShowSkillByGuide(_btnSkill3, value, 3);
			ShowSkillByGuide(_btnSkill4, value, 4);
			ShowSkillByGuide(_btnSkillRoll, value, 5);
		}

		/// <summary>
		/// Open indexes are always shown and enabled, with the lock hidden. Locked indexes are
		/// disabled with the lock shown, and value only decides whether they stay visible.
		/// </summary>
		private void ShowSkillByGuide(Button btnSkill, bool value, int index)
		{
			UISprite uISprite = NGUITools.FindInChild<UISprite>(btnSkill.gameObject, "icon");
			GameObject gameObject = NGUITools.FindChild(btnSkill.gameObject, "lock");
			if (Singleton<GuideSkillOpen>.Instance.IsSkillOpen(index))
			{
				btnSkill.SetActive(true);
				setAttackBtnEnable(btnSkill, true);
				if (gameObject != null)
				{
					gameObject.SetActive(false);
				}
			}
			else
			{
				btnSkill.SetActive(value);
				setAttackBtnEnable(btnSkill, false);
				if (gameObject != null)
				{
					gameObject.SetActive(true);
				}
			}
		}

		/// <summary>
		/// Disabled buttons get a dark grey icon at half alpha; enabling restores white at full
		/// alpha.
		/// </summary>
		private void setAttackBtnEnable(Button btnSkill, bool value)
		{
			UISprite uISprite = NGUITools.FindInChild<UISprite>(btnSkill.gameObject, "icon");
			if (value)
			{
				btnSkill.isEnabled = true;
				uISprite.color = Color.white;
				uISprite.alpha = 1f;
			}
			else
			{
				btnSkill.isEnabled = false;
				uISprite.color = new Color(0.2f, 0.2f, 0.2f);
				uISprite.alpha = 0.5f;
			}
		}

		/// <summary>
		/// Stage 4 ends the guide, after which CheckGuide returns false.
		/// </summary>
		private void CancelGuide()
		{
			_guideStage = 4;
		}

		/// <summary>
		/// Returns whether the guide still applies. Monster id 900001 ends it, and a stage of 4 or
		/// higher means it is already over.
		/// </summary>
		public bool CheckGuide(uint monid, ushort x, ushort y)
		{
			if (monid == 900001)
			{
				CancelGuide();
				return false;
			}
			if (_guideStage >= 4)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// On the first guide map before stage 3, starts the guide at stage 0, hides every locked
		/// button and triggers guide step 100 on a zero-delay timer. Otherwise the guide is off
		/// (stage -1): the text is hidden and buttons are shown unless this is the first guide map.
		/// </summary>
		public void SetGuideInfo()
		{
			if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId) && _guideStage < 3)
			{
				vp_Timer.In(0f, delegate
				{
					GuideBase.TriggerGuideForTest(100);
				});
				ShowSkillBtn(false);
				_guideStage = 0;
			}
			else
			{
				_guideStage = -1;
				ShowGuideText(false);
				ShowSkillBtn(!Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId));
			}
		}

		/// <summary>
		/// While the guide runs on the first guide map, spawns the next queued monsters once none
		/// are alive; from wave 4 on, each refresh advances the stage. It then shows any queued
		/// guide skill once and lets GuideSkillOpen run its own check.
		/// </summary>
		public void CheckShowGuide()
		{
			if (_guideStage >= 0 && Singleton<MonsterMgr>.Instance.LiveMonsterNumber == 0 && Singleton<MapMode>.Instance.waitMonList.Count > 0 && Singleton<GuideModel>.Instance.IsFirstGuideMap(AppMap.Instance.mapParser.MapId))
			{
				Singleton<MapControl>.Instance.RefreshMonster();
				if (monsterWave >= 4)
				{
					_guideStage++;
				}
			}
			if (toShowSkill >= 0)
			{
				ShowSkillGuide(toShowSkill);
				toShowSkill = -1;
			}
			Singleton<GuideSkillOpen>.Instance.CheckShowGuide();
		}

		/// <summary>
		/// True if the player is within 1.3 units of any point in the list; an empty list gives
		/// false.
		/// </summary>
		private bool CheckPos(List<Vector3> pos)
		{
			for (int i = 0; i < pos.Count; i++)
			{
				if (Vector3.Distance(AppMap.Instance.me.GoBase.transform.position, pos[i]) < 1.3f)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The guide text object belongs to BattleView. The content goes into its desc label and is
		/// empty by default.
		/// </summary>
		private void ShowGuideText(bool value, string content = "")
		{
			Singleton<BattleView>.Instance.guideText.SetActive(value);
			NGUITools.FindInChild<UILabel>(Singleton<BattleView>.Instance.guideText, "desc").text = content;
		}

		/// <summary>
		/// Ignores presses while input is disabled, the player is charmed, the battle is stopped,
		/// or the slot is unusable. A useIndex of 0 would read slot 4, but the wired buttons pass 1
		/// to 4.
		/// </summary>
		private void CallSkill(GameObject go, int skillType, int useIndex)
		{
			if (!MapMode.DisableInput && _canUse[(useIndex == 0) ? 4 : (useIndex - 1)] && !MeVo.instance.IsCharm() && !Singleton<BattleView>.Instance.Stop)
			{
				if (Singleton<BattleMode>.Instance.IsAutoSystem)
				{
					if (_meAiController == null)
					{
						_meAiController = (AppMap.Instance.me.Controller.AiController as MeAiController);
					}
					if (_meAiController != null)
					{
						_meAiController.SetAi(false);
					}
				}
				AppMap.Instance.me.Controller.SkillController.RequestUseSkill(skillType);
				StatisLog.MeStartSkill(skillType);
				CheckGuideSkill(go);
			}
		}

		/// <summary>
		/// Changed-body skills skip the usable-slot and auto-AI checks, but need a player
		/// controller.
		/// </summary>
		private void CallSkillChange(GameObject go, int skillType)
		{
			if (!MapMode.DisableInput && !MeVo.instance.IsCharm() && !Singleton<BattleView>.Instance.Stop && AppMap.Instance.me.Controller != null)
			{
				AppMap.Instance.me.Controller.SkillController.RequestUseSkill(skillType);
			}
		}

		/// <summary>
		/// Requests the pet skill for the pet with this id. Ignored while input is disabled, while
		/// the battle is stopped, or when the pet is missing or charmed.
		/// </summary>
		private void CallTrumpSkill(uint petId)
		{
			if (MapMode.DisableInput)
			{
				return;
			}
			if (Singleton<BattleView>.Instance.Stop)
			{
				return;
			}
			PetDisplay petDisplay = AppMap.Instance.me.GetPetDisplay(petId);
			if (petDisplay != null)
			{
				if (petDisplay.GetVo().IsCharm())
				{
					return;
				}
				petDisplay.Controller.SkillController.RequestUseTrumpSkill(false);
			}
		}

		/// <summary>
		/// Sets the held-attack flag that Update polls. Disabled input or charm clears it. While
		/// the battle is stopped, a release clears it but a press cannot set it. Otherwise the flag
		/// follows the press state.
		/// </summary>
		private void CallAttack(GameObject go, bool flag)
		{
			if (MapMode.DisableInput)
			{
				_isAttack = false;
			}
			else if (Singleton<BattleView>.Instance.Stop)
			{
				_isAttack = _isAttack && flag;
			}
			else if (MeVo.instance.IsCharm())
			{
				_isAttack = false;
			}
			else
			{
				_isAttack = flag;
				CheckGuideSkill(go);
			}
		}

		/// <summary>
		/// Roll always uses controller slot 8.
		/// </summary>
		private void CallRollSkill(GameObject go)
		{
			if (!MapMode.DisableInput && !MeVo.instance.IsCharm() && !Singleton<BattleView>.Instance.Stop)
			{
				AppMap.Instance.me.Controller.SkillController.RequestUseSkill(8);
			}
		}

		/// <summary>
		/// Restarts the tutorial wave count and drops any queued guide skill.
		/// </summary>
		public void ResetGuide()
		{
			monsterWave = 0;
			toShowSkill = -1;
		}
	}
}
