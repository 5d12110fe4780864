/*
 * Handles the refine network traffic for the alchemy module. NetListener binds two server
 * commands: one reply refreshes RefineMode's list of today's success-rate bonuses, requested by
 * GetAddRateList with an empty body. Request14_3 sends a refine request with the equipment id and
 * auto-buy flag; its reply closes the waiting view, shows an error, an effect or a message,
 * updates the per-position bonus entry and refreshes RefineView.
 */
using System.IO;
using UnityEngine;
using com.game.module.test;
using com.net;
using com.game;
using Proto;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.net.interfaces;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Waiting;
using com.Preserve;
namespace Assets.Scripts.com.game.module.Alchemy.Refine
{
	[Preserve]
	/// <summary>
	/// 强化控制器
	/// </summary>
	class RefineControl:BaseControl<RefineControl>
	{
		/// <summary>
		/// Position of the success effect, slightly above the center.
		/// </summary>
		private Vector3 vec = new Vector3 (0, 0.3f, 0);


		public RefineControl ()
		{
		}

		/// <summary>
		/// Handlers stay bound for the controller's lifetime; each command string maps to one reply
		/// parser below.
		/// </summary>
		protected override void NetListener ()
		{
			AppNet.main.addCMD ("3587", FUN_14_3);
			AppNet.main.addCMD ("3619", FUN_14_35);
		
			
		}
		/// <summary>
		/// 请求今日强化成功概率列表
		/// </summary>
		public void GetAddRateList ()
		{
			// The request has no body; only the module and command numbers are sent.
			MemoryStream ms = new MemoryStream ();	
			AppNet.gameNet.send(ms,14, 35);

		}
		
		private void FUN_14_35 (INetData receiveData)
		{
			SmeltRefineAddRateMsg_14_35 msg = new SmeltRefineAddRateMsg_14_35 ();
			msg.read (receiveData.GetMemoryStream ());
			RefineMode.Instance.UpdateAddRateList (msg.list);
		}

		private void FUN_14_3 (INetData data)
		{
			// The waiting view is closed before parsing, so it closes on errors too.
			WaitingView.Instance.CloseView();
			SmeltRefineMsg_14_3 message = new SmeltRefineMsg_14_3 ();
			message.read (data.GetMemoryStream ());
			
			if (message.code != 0) {
				ErrorCodeManager.ShowError (message.code);
			} else {

                // State 1 plays the success effect; any other state shows a quick message instead.
                if (message.state == 1) //播放特效
                {
                    EffectMgr.Instance.CreateUIEffect("30002", vec, null, true);
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("RefineControl_100"), MessageManager.ShowType.FAST);
                }
				
				// Updates the bonus for the returned position, adding a new entry if absent;
				// nothing is stored until the list has been fetched.
				if(RefineMode.Instance.ListAddRate!=null)
				{
					PCustomDataType.PKeyValue val = RefineMode.Instance.ListAddRate.Find(o=>o.key == message.pos);
					if(val == null)
					{
						val = new PCustomDataType.PKeyValue(){key = message.pos};
						RefineMode.Instance.ListAddRate.Add(val);
					}
					val.val = message.addRate;
				}
				// The view refreshes only on success; error replies leave it as it was.
				RefineView.Instance.updateAll();
			}
			
		}
		
		/// <summary>
		/// 强化
		/// </summary>
		/// <param name="id">装备id</param>
		/// <param name="autoBuy">是否自动购买洗练符</param>
		public void Request14_3 (uint id, bool autoBuy)
		{
			MemoryStream ms = new MemoryStream ();
			Module_14.write_14_3 (ms, id, autoBuy);
			AppNet.gameNet.send (ms, 14, 3);
		}
	}
}
