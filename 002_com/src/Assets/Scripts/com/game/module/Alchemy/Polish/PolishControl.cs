/*
 * Exchanges equipment polish messages with the server and hands the results to PolishMode.
 * NetListener registers three reply handlers and immediately requests the attribute list with id
 * 0. Replies to 14_11 and 14_12 stop after showing the error when the code is nonzero; otherwise
 * they update PolishMode, which notifies its listeners.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using Proto;
using com.net.interfaces;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
	class PolishControl : BaseControl<PolishControl>
	{
		
		#region Net
		protected override void NetListener()
		{
			AppNet.main.addCMD("3594", this.Fun_14_10);
			AppNet.main.addCMD("3595", this.Fun_14_11);
			AppNet.main.addCMD("3596", this.Fun_14_12);
			
			Request14_10(0);
		}
		
		public void Request14_10(uint id)
		{
			MemoryStream ms = new MemoryStream();
			Module_14.write_14_10(ms, id);
			AppNet.gameNet.send(ms, 14, 10);
		}
		
		public void Fun_14_10(INetData receiveData)
		{
			SmeltPolishAttrsMsg_14_10 msg = new SmeltPolishAttrsMsg_14_10();
			msg.read(receiveData.GetMemoryStream());
			
			// Entries in the reply overwrite or add to the stored map; ids absent from the reply
			// stay as they are.
			Singleton<PolishMode>.Instance.updateAllEquipAttr(msg.attrs);
		}
		
		public void Request14_11(uint id, bool isautobuy, List<uint> lockIds)
		{
			MemoryStream ms = new MemoryStream();
			Module_14.write_14_11(ms, id, isautobuy, lockIds);
			AppNet.gameNet.send(ms, 14, 11);
		}
		
		public void Fun_14_11(INetData receiveData)
		{
			SmeltPolishMsg_14_11 msg = new SmeltPolishMsg_14_11();
			msg.read(receiveData.GetMemoryStream());
			
			if(msg.code != 0){
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			
			// The effect plays before the new attributes are stored and broadcast.
			Singleton<PolishView>.Instance.AddPolishEffect();
			
			Singleton<PolishMode>.Instance.updateOneEquipAttr(msg.id, msg.attrs);
		}
		
		public void Request14_12(uint id)
		{
			MemoryStream ms = new MemoryStream();
			Module_14.write_14_12(ms, id);
			AppNet.gameNet.send(ms, 14, 12);
		}
		
		public void Fun_14_12(INetData receiveData)
		{
			SmeltSavePolishMsg_14_12 msg = new SmeltSavePolishMsg_14_12();
			msg.read(receiveData.GetMemoryStream());
			
			if(msg.code != 0){
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			
			// The stored entry for this equipment is dropped before the success message shows.
			Singleton<PolishMode>.Instance.onReplaceSuccesed(msg.id);
			
			MessageManager.Show(LanguageManager.GetWord("PolishControl_100"), MessageManager.ShowType.NORMAL);
		}
		#endregion
	}
}
