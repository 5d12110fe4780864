/*
 * Drives the king tournament screen from the tournament state held in KingWarMode. On open it
 * caches that state and asks KingWarControl for the current stage's summary and first ranking
 * page. After that it redraws piece by piece as KingWarMode raises dataUpdated with numbered
 * codes. The none, ranking and rankingEnd states count as the qualifying stage and show right_1
 * with grade, score, win rate and tower. The finals states show right_2 with three title reward
 * entries. Both stages share one ranking list whose rows are reused by name, and the fight and
 * side buttons branch on the same cached state.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using Com.Game.Module.Manager;
using com.game.module.test;
using com.game.Public.Rules;
using com.game.vo;
using com.game.data;




using Proto;
using UnityEngine;
using Com.Game.Module.Role;
using com.u3d.bases.display.character;
using com.game.module.hud;
using com.game.utils;

namespace Assets.Scripts.com.game.module.KingWar
{
	/// <summary>
	/// Singleton view: Init runs once to bind widgets and send the first requests,
	/// HandleAfterOpenView redraws from the mode's stored data, and DataUpdated routes each update
	/// code to the matching redraw.
	/// </summary>
	class KingWarView :BaseView<KingWarView>
	{
		GameObject rightGo1;
		GameObject rightGo2;

		UILabel txtRankTitle;
		UILabel txtMyRank;
		UILabel txtMyPhase;
		UILabel txtDesc;
		Button btnFight;
		Button btnCrossRank;
		UIScrollView scrollView;
		UIGrid grid;
		GameObject gridItemTemplate;
		GameObject noneGo;
		UIWidgetContainer moreLab;

		UILabel txtGradeScore;
		UILabel txtCurGrade;
		UILabel txtNextScore;
		UILabel txtWin;
		UILabel txtFail;
		UILabel txtRatio;
		UILabel txtMyRank2;
		Button btnViewAwards;
		GameObject towerGo;
		GameObject matchOk;
		UISprite enemyHead;
		UILabel enemyName;

		/// <summary>
		/// Cached copy of KingWarMode.Instance.state, set in requestData and on update code 1;
		/// every stage branch in this class reads this copy rather than the mode.
		/// </summary>
		KingWarState state;

		public override string url { 
			get {
				return "UI/KingWar/KingWarView.assetbundle" ;
			} 
		}
		
		public override ViewType viewType {
			get {
				return ViewType.CityView;
			}
		}
		
		public override ViewLayer layerType {
			get {
				return ViewLayer.MiddleLayer;
			}
		}
		
		/// <summary>
		/// The same id is passed to RulesView.ShowWindow in Init, so the rules window opens with
		/// this panel's id.
		/// </summary>
		public override int panelID {
			get {
				return 122;
			}
		}
		
		public override bool isDestroy {
			get {
				return true;
			}
		}
		
		protected override void Init ()
		{
			Button close = FindInChild<Button>("btn_close");
			close.onClick = delegate { CloseView(); };
			FindInChild<UIWidgetContainer>("rule").onClick=delegate {
				RulesView.instance.ShowWindow(122); };


			rightGo1 = FindChild ("right_1");
			rightGo2 = FindChild("right_2");
			// Both right panels start hidden; HandleAfterOpenView then shows exactly one of them
			// according to the stage.
			rightGo1.SetActive (false);
			rightGo2.SetActive(false);
			matchOk = FindChild ("matchOk");
			UISprite headMy = FindInChild<UISprite>("matchOk/headMy");
			enemyHead = FindInChild<UISprite> ("matchOk/headEnemy");
			// Both heads share the common icon atlas; the enemy sprite name is only filled when
			// update code 7 arrives.
			enemyHead.atlas=headMy.atlas=AtlasManager.Instance.GetAtlas ("CommonIcon");
			headMy.spriteName = RoleMode.Instance.GetPlayerHeadSpriteName(MeVo.instance.job);
			enemyName=FindInChild<UILabel>("matchOk/headEnemy/name");
			FindInChild<UILabel>("matchOk/headMy/name").text=MeVo.instance.Name;
			matchOk.SetActive (false);
			// The match overlay is moved to the Viewport layer and stays hidden until code 7 shows
			// it; code 1 entering rankingEnd hides it again.
			NGUITools.SetLayer (matchOk, LayerMask.NameToLayer ("Viewport"));

			btnCrossRank = FindInChild<Button> ("left/btn_rank");
			btnFight =  FindInChild<Button> ("left/btn_fight");;
			btnViewAwards = FindInChild<Button>("right_1/btn_see_awards");

			scrollView=FindInChild<UIScrollView> ("left/rank/ScrollView");
			grid=FindInChild<UIGrid> ("left/rank/ScrollView/Grid");
			gridItemTemplate = FindChild ("left/rank/ScrollView/Grid/001");
			// Row 001 stays as an inactive template for NGUITools.AddChild, but setRank looks rows
			// up by names 000, 001 and so on, so this same object is also reused as the second
			// row.
			gridItemTemplate.SetActive (false);
			noneGo = FindChild ("left/rank/none");

			// The more label is a grid child, so setRank's loop that hides every grid child hides
			// it too before its visibility is set again from the page numbers.
			moreLab=grid.FindInChild<UIWidgetContainer> ("more");
			moreLab.onClick = GetMoreRankItem;

			txtRankTitle = FindInChild<UILabel> ("left/rank/bg/hh");
			txtMyRank = FindInChild<UILabel> ("left/rank/mypm");
			txtMyPhase = FindInChild<UILabel>("left/rank/myjf");
			txtDesc = FindInChild<UILabel>("left/desc");

			txtGradeScore = FindInChild<UILabel> ("right_1/txts/score");
			txtCurGrade = FindInChild<UILabel> ("right_1/txts/duanwei");
			txtNextScore = FindInChild<UILabel> ("right_1/txts/nextScore");
			txtWin = FindInChild<UILabel> ("right_1/txts/win");
			txtFail = FindInChild<UILabel> ("right_1/txts/fail");
			txtMyRank2 = FindInChild<UILabel> ("right_1/txts/rank");
			txtMyRank2.text = string.Empty;
			txtRatio = FindInChild<UILabel> ("right_1/txts/ratio");
			towerGo = FindChild("right_1/tower");

			// KingWarPhaseUp gets this screen's PhaseUp child as its object; it is opened when
			// PhaseChangeInfo is non-null at draw time or on update code 11.
			KingWarPhaseUp.Instance.gameObject = FindChild ("PhaseUp");
			KingWarPhaseUp.Instance.gameObject.SetActive (false);

			btnCrossRank.onClick = onCrossRankClick;
			btnFight.onClick = onFightClick;
			btnViewAwards.onClick = onViewAwardsClick;

			requestData ();
		}

		/// <summary>
		/// Refreshes the cached state, then requests the stage summary and page 1 of the stage's
		/// ranking: request2 and request3 for qualifying, request12 and request13 for finals.
		/// </summary>
		private void requestData(){
			state = KingWarMode.Instance.state;

			if (isRankPhase) {
				KingWarControl.Instance.request2();
				KingWarControl.Instance.request3(1);
			} else {
				KingWarControl.Instance.request12();
				KingWarControl.Instance.request13(1);
			}
		}
		
		/// <summary>
		/// Redraws the whole screen from the cached state and stored mode data; DataUpdated calls
		/// it again on code 1, so a state change swaps panels, button texts, list and description
		/// in place.
		/// </summary>
		protected override void HandleAfterOpenView ()
		{
			

			rightGo1.SetActive (isRankPhase);
			rightGo2.SetActive (!isRankPhase);

			btnCrossRank.label.text = isRankPhase ? LanguageManager.GetWord("KingWarView_100") : LanguageManager.GetWord("KingWarView_200");

			// Three fight texts: rankingEnd and finalsEnd each get their own, and every other
			// state, including none, shares the third.
			if (state == KingWarState.rankingEnd) {
				btnFight.label.text =LanguageManager.GetWord("KingWarView_300");
			} else if (state == KingWarState.finalsEnd) {
				btnFight.label.text =LanguageManager.GetWord("KingWarView_400");
			} else {
				btnFight.label.text =LanguageManager.GetWord("KingWarView_500");
			}
			
			btnFight.isEnabled = (state != KingWarState.none);



			if (isRankPhase) {
				showRank();
				showMyPrimaryRankInfo ();
			} else {
				showFinalsRank();
				showFinalsInfo ();
			}
			

			
			// Both end states clear the description, and a state outside the five listed leaves
			// the previous text untouched.
			switch (state) {
			case KingWarState.none:
				txtDesc.text = LanguageManager.GetWord ("KingWarView_600");
				break;
			case KingWarState.ranking:
				txtDesc.text = LanguageManager.GetWord ("KingWarView_700");
				break;
			case KingWarState.rankingEnd:
				txtDesc.text = string.Empty;
				break;
			case KingWarState.finals:
				txtDesc.text = LanguageManager.GetWord ("KingWarView_800");
				break;
			case KingWarState.finalsEnd:
				txtDesc.text = string.Empty;
				break;
			default:
				break;
			}
			
			
			// While a stage change record is present, every redraw opens the PhaseUp popup again.
			if (KingWarMode.Instance.PhaseChangeInfo != null) {
				KingWarPhaseUp.Instance.OpenView ();
			}
		}
		
		/// <summary>
		/// Qualifying covers none, ranking and rankingEnd; any other state value is treated as
		/// finals by every branch that uses this property.
		/// </summary>
		private bool isRankPhase{
			get{
				return state == KingWarState.none || state == KingWarState.ranking || state == KingWarState.rankingEnd;
			}
		}
		protected override void HandleBeforeCloseView ()
		{
		}
		
		public override void RegisterUpdateHandler ()
		{
			KingWarMode.Instance.dataUpdated += DataUpdated;
		}
		
		public override void CancelUpdateHandler ()
		{
			KingWarMode.Instance.dataUpdated -= DataUpdated;
		}
		
		/// <summary>
		/// Only events sent by KingWarMode are handled, and unlisted codes do nothing. Code 1 is a
		/// state change: entering either end state closes the matching view first, and rankingEnd
		/// also hides the match overlay. Code 5 opens the matching view with a callback that sends
		/// request6, codes 6 and 7 close it, and 7 also fills the opponent's head and name.
		/// </summary>
		public override void DataUpdated (object sender, int code)
		{
			if (sender == KingWarMode.Instance) {
				if (code == 1) {
					state = KingWarMode.Instance.state;
					if(state == KingWarState.rankingEnd){
						MatchingView.Instance.CloseView();
						matchOk.SetActive(false);
					}else if(state == KingWarState.finalsEnd){
						MatchingView.Instance.CloseView();
					}
					HandleAfterOpenView();
				}else if (code == 2) {
					showMyPrimaryRankInfo();
				}else if (code == 3) {
					showRank();
				}else if (code == 5) {
					MatchingView.Instance.OpenView(delegate() {
						KingWarControl.Instance.request6 ();
					});
				}else if (code == 6) {
					MatchingView.Instance.CloseView();
				}else if (code == 7) {
					MatchingView.Instance.CloseView();
					matchOk.SetActive(true);
					enemyHead.spriteName=RoleMode.Instance.GetPlayerHeadSpriteName(KingWarMode.Instance.EnemyJob);
					enemyName.text=KingWarMode.Instance.EnemyName;
				}else if (code == 11) {
					KingWarPhaseUp.Instance.OpenView();
				}else if (code == 12) {
					showFinalsInfo();
				}else if (code == 13) {
					showFinalsRank();
				}
			}
		}
		
		public override void Update ()
		{
			
		}

		/// <summary>
		/// Only acts in the finals stage. For entries 1 to 3 it reads the SysKingwarFinals row with
		/// that id and the title it names, rebuilds the title widget, lists the title's attributes
		/// and the server awards, then writes the player's finals score.
		/// </summary>
		private void showFinalsInfo(){
			if (isRankPhase) {
				return;
			}

			int count = 0;
			for (int i=0; i<3; i++) {
				GameObject infoGo = NGUITools.FindChild (rightGo2, (i + 1).ToString ());
				UILabel txtName=NGUITools.FindInChild<UILabel>(infoGo,"name");
				UILabel txtAttr=NGUITools.FindInChild<UILabel>(infoGo,"titleAttr/attr");
				UILabel txtAward=NGUITools.FindInChild<UILabel>(infoGo,"FWQAwards/desc");
				GameObject titleGo = NGUITools.FindChild (infoGo,"title");
				SysKingwarFinals finalVo = BaseDataMgr.instance.GetDataById<SysKingwarFinals> ((uint)(i + 1));
				SysTitleVo titleVo=BaseDataMgr.instance.GetDataById<SysTitleVo>((uint)finalVo.title);

				// Old title widgets are destroyed, last child first, before a new one is added, so
				// repeated redraws do not stack titles.
				count = titleGo.transform.childCount - 1;
				for (; count >= 0; count--) {
					GameObject.Destroy (titleGo.transform.GetChild (count).gameObject);
				}
				
				GameObject title = HudView.Instance.AddTitleUI(titleGo);
				title.transform.localPosition = new Vector3 (4, -15, 0);		
				PlayerDisplay.SetTitleInfo (title, (uint)titleVo.id, 0);

				txtAttr.text = string.Empty;
				// The parsed ints are read as id/value pairs: [1,50,3,20] gives two lines, the
				// name of attribute 1 with +50 and the name of attribute 3 with +20.
				int[] attrs = StringUtils.GetArrayStringToInt (titleVo.attr);
				for (int k=0; k<attrs.Length; k+=2) {
					txtAttr.text += VoUtils.GetRoleAttr(attrs[k]) + "+" + attrs[k + 1] + "\n";
				}


				txtAward.text = string.Empty;
				// Each award entry is [item id, count], shown as the item name plus X and the
				// count, coloured by the item's colour field; for example a count of 5 gives
				// nameX5.
				int[][] awards = finalVo.server_awards;
				for (int k=0; k<awards.Length; k++) {
					SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo> ((uint)awards [k] [0]);
					txtAward.text += ColorUtils.GetEquipColor (itemVo.color, itemVo.name + "X" + awards [k] [1]) + "\n";
				}
			}


			txtMyPhase.text = LanguageManager.GetWord("KingWarView_900") + KingWarMode.Instance.FinalsInfo.score;
		}

		/// <summary>
		/// Only acts in the qualifying stage, and only once the player has a grade; phase 0 leaves
		/// all right panel labels as they were. The phase is both the SysKingwarRank id and the
		/// tower step.
		/// </summary>
		private void showMyPrimaryRankInfo(){
			if (!isRankPhase) {
				return;
			}

			Proto.KingWarQualifyInfoMsg_65_2 info = KingWarMode.Instance.MyPrimaryInfo;
			if (info.phase == 0) {
				return;
			}

			SysKingwarRank phaseVo = BaseDataMgr.instance.GetDataById<SysKingwarRank> (info.phase);
			txtGradeScore.text = info.score.ToString ();
			// The second entry of the grade row's credits array fills the next score text.
			txtNextScore.text = string.Format(LanguageManager.GetWord("KingWarView_1000"),phaseVo.credits [1].ToString ());
			txtWin.text = info.win.ToString ();
			txtFail.text = info.lose.ToString ();

			// With no games played the ratio shows -- instead of dividing by zero; otherwise P1
			// gives one decimal place, so 3 wins and 1 loss give 0.75, shown as 75.0 percent in
			// the current culture's format.
			if (info.win + info.lose == 0) {
				txtRatio.text = "--";
			} else {
				float ratio = info.win > 0 ? info.win * 1f / (info.win + info.lose) : 0;
				txtRatio.text = string.Format ("{0:P1}", ratio);
			}

			txtMyPhase.text = LanguageManager.GetWord("KingWarView_1100")+phaseVo.name;
			txtCurGrade.text = LanguageManager.GetWord("KingWarView_1200") + phaseVo.name;

			// txtMyRank2 shows the cross rank only at phase 1 and is cleared at any other phase.
			if (info.phase == 1) {
				txtMyRank2.text = LanguageManager.GetWord("KingWarView_1300") + string.Format(LanguageManager.GetWord("KingWarView_1400"), info.crossRank);
			} else {
				txtMyRank2.text = string.Empty;
			}

			setTower (towerGo, info.phase);
		}

		/// <summary>
		/// Greys every sprite under the tower, then whitens the step for the phase: 1 lights king
		/// and its star, and 2 to 6 light S, A, B, C and D. Any other phase leaves the whole tower
		/// grey.
		/// </summary>
		public void setTower(GameObject towerGo, byte phase){
			UISprite[] sprites = towerGo.GetComponentsInChildren<UISprite> ();
			for (int i=0; i<sprites.Length; i++) {
				sprites[i].color = Color.gray;
			}
			
			switch (phase) {
			case 1:
				NGUITools.FindInChild<UISprite>(towerGo, "king").color = Color.white;
				NGUITools.FindInChild<UISprite>(towerGo, "king/star").color = Color.white;
				break;
			case 2:
				NGUITools.FindInChild<UISprite>(towerGo, "S").color = Color.white;
				break;
			case 3:
				NGUITools.FindInChild<UISprite>(towerGo, "A").color = Color.white;
				break;
			case 4:
				NGUITools.FindInChild<UISprite>(towerGo, "B").color = Color.white;
				break;
			case 5:
				NGUITools.FindInChild<UISprite>(towerGo, "C").color = Color.white;
				break;
			case 6:
				NGUITools.FindInChild<UISprite>(towerGo, "D").color = Color.white;
				break;
			}
		}

		/// <summary>
		/// Sets the qualifying column headers and boxes the rows to object, so one setRank serves
		/// both row types.
		/// </summary>
		private void showRank(){
			FindInChild<UILabel> ("left/rank/bg/hh").text = LanguageManager.GetWord("KingWarView_1500");
			FindInChild<UILabel> ("left/rank/title/2").text = LanguageManager.GetWord("KingWarView_1600");
			FindInChild<UILabel> ("left/rank/title/3").text = LanguageManager.GetWord("KingWarView_1700");
			FindInChild<UILabel> ("left/rank/title/4").text = LanguageManager.GetWord("KingWarView_1800");
			KingWarQualifyRankMsg_65_3 msg = KingWarMode.Instance.PrimaryRankInfo;
			List<object> list = msg.list.ConvertAll<object> (delegate(PCustomDataType.PKwQualifyRank i) { return i; });
			setRank (list,msg.myRank,msg.page,msg.pageSum);
		}
		
		private void showFinalsRank(){
			FindInChild<UILabel> ("left/rank/bg/hh").text = LanguageManager.GetWord("KingWarView_1900");
			FindInChild<UILabel> ("left/rank/title/2").text = LanguageManager.GetWord("KingWarView_2000");
			FindInChild<UILabel> ("left/rank/title/3").text = LanguageManager.GetWord("KingWarView_2100");
			FindInChild<UILabel> ("left/rank/title/4").text = LanguageManager.GetWord("KingWarView_2200");
			KingWarFinalRankMsg_65_13 msg = KingWarMode.Instance.FinalsRankInfo;
			List<object> list = msg.list.ConvertAll<object> (delegate(PCustomDataType.PKwFinalRank i) { return i; });
			setRank (list, msg.myRank, msg.page, msg.pageSum);
		}


		/// <summary>
		/// Hides every grid child, then shows rows 0 to list.Count - 1, each found by its
		/// three-digit name or cloned from the template, so a shorter list leaves the extra rows
		/// hidden. A rank of 0 shows the not-ranked text. The more label shows while page &lt;
		/// pageSum, for example on page 2 of 3, and the scroll position resets only for page 1.
		/// </summary>
		private void setRank(List<object> list, ushort myRank, byte page, byte pageSum){


			if (myRank <=0) {
				txtMyRank.text = LanguageManager.GetWord("PVPDuelRankView_100");
			} else {
				txtMyRank.text = myRank.ToString ();
			}

			
			for (int i=0; i<grid.transform.childCount; i++) {
				grid.transform.GetChild(i).gameObject.SetActive(false);
			}
			noneGo.SetActive (list.Count <= 0);
			moreLab.SetActive (page<pageSum);
			
			for (int i=0; i<list.Count; i++) {
				Transform trans=grid.transform.FindChild(string.Format("{0:D3}",i));
				GameObject item;
				if(trans==null){
					item=NGUITools.AddChild(grid.gameObject,gridItemTemplate);
					item.name=string.Format("{0:D3}",i);
				}else{
					item=trans.gameObject;
				}
				item.SetActive(true);
				setRankItem(item,list[i]);
			}
			grid.Reposition();
			
			if(page==1){
				scrollView.ResetPosition();
			}
		}
		
		/// <summary>
		/// Qualifying rows show rank, name, the grade name from PhaseNameDic and the score. Finals
		/// rows add the server index in brackets to the name and show score and kills. Any other
		/// data leaves all four labels blank.
		/// </summary>
		private void setRankItem(GameObject item,object data){
			item.SetActive(true);
			string name = string.Empty;
			string phaseOrScore = string.Empty;
			string title = string.Empty;
			string rankStr = string.Empty;
			if (data != null && data is PCustomDataType.PKwQualifyRank) {
				PCustomDataType.PKwQualifyRank rankData = data as PCustomDataType.PKwQualifyRank;
				rankStr = rankData.rank.ToString ();
				name=rankData.name;
				phaseOrScore = KingWarMode.Instance.PhaseNameDic [rankData.phase];
				title=rankData.score.ToString();

			} else if(data != null && data is PCustomDataType.PKwFinalRank){
				PCustomDataType.PKwFinalRank rankData = data as PCustomDataType.PKwFinalRank;
				rankStr = rankData.rank.ToString ();
				name=rankData.name;
				name += string.Format("({0})",RoleMode.Instance.GetServerIndex(rankData.serverId));
				phaseOrScore = rankData.score.ToString ();
				title=rankData.kill.ToString();

			}
			NGUITools.FindInChild<UILabel>(item,"top").text=rankStr;
			NGUITools.FindInChild<UILabel>(item,"name").text=name;
			NGUITools.FindInChild<UILabel>(item,"txt1").text=phaseOrScore;
			NGUITools.FindInChild<UILabel>(item,"txt2").text=title;

		}
		
		/// <summary>
		/// Requests the page after the one currently stored for the stage.
		/// </summary>
		private void GetMoreRankItem(GameObject go){
			if (isRankPhase) {
				KingWarControl.Instance.request3 ((byte)(KingWarMode.Instance.PrimaryRankInfo.page + 1));
			} else {
				KingWarControl.Instance.request13 ((byte)(KingWarMode.Instance.FinalsRankInfo.page + 1));
			}
		}

		private void onCrossRankClick(GameObject go){
			if (isRankPhase) {
				KingWarCrossRankView.Instance.OpenView ();
			} else {
				
				KingWarAwardsShowView.Instance.OpenView(KingWarAwardsShowView.ShowType.finals);
			}
		}

		/// <summary>
		/// Ranking sends request5 and finals sends request16, while each end state opens the top
		/// three view for its stage; in none the button is disabled, so nothing is sent.
		/// </summary>
		private void onFightClick(GameObject go){
			if (state == KingWarState.ranking) {
				KingWarControl.Instance.request5 ();
			} else if (state == KingWarState.rankingEnd) {
				KingWarTop3View.Instance.OpenView(KingWarTop3Type.rank);
			} else if (state == KingWarState.finals) {
				KingWarControl.Instance.request16 ();
			} else if (state == KingWarState.finalsEnd) {
				KingWarTop3View.Instance.OpenView(KingWarTop3Type.finals);
			}
		}

		private void onViewAwardsClick(GameObject go){
			KingWarAwardsShowView.Instance.OpenView (KingWarAwardsShowView.ShowType.initial);
		}
	}
}
