/*
 * Sends the two module-38 requests for the rent list and for following a pet. It registers
 * handlers for the commands "9743" and "9745": one stores the rent list in TrumpChoiceMode, and
 * the other only reports a nonzero result code.
 */
using com.game;
using com.game.module.test;
using com.net.interfaces;
using System.IO;
namespace Com.Game.Module.Trump
{
	internal class TrumpChoiceControl : BaseControl<TrumpChoiceControl>
	{
		protected override void NetListener()
		{
			AppNet.main.addCMD("9743", Fun_38_15);
			AppNet.main.addCMD("9745", Fun_38_17);
		}

		private void Fun_38_17(INetData data)
		{
			Proto.TrumpPetFollowMsg_38_17 trumpPetFollowMsg = new Proto.TrumpPetFollowMsg_38_17();
			trumpPetFollowMsg.read(data.GetMemoryStream());
			if (trumpPetFollowMsg.code != 0)
			{
				com.game.Public.Message.ErrorCodeManager.ShowError(trumpPetFollowMsg.code);
			}
		}

		/// <summary>
		/// Opens WaitingView after sending; Fun_38_15 closes it when the reply arrives, so the view
		/// stays open until then.
		/// </summary>
		public void SendRequest38_15()
		{
			MemoryStream memoryStream = new MemoryStream();
			Proto.Module_38.write_38_15(memoryStream);
			AppNet.gameNet.send(memoryStream, 38, 15);
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
		}

		private void Fun_38_15(INetData data)
		{
			Proto.TrumpRentListMsg_38_15 trumpRentListMsg = new Proto.TrumpRentListMsg_38_15();
			trumpRentListMsg.read(data.GetMemoryStream());
			// Replaces the model's list, which also raises the updateRentList event by default.
			Singleton<TrumpChoiceMode>.Instance.setRentList(trumpRentListMsg.rentList);
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
		}

		/// <summary>
		/// No waiting view here; Fun_38_17 only reports an error code, and a success reply changes
		/// nothing in this class.
		/// </summary>
		public void PetFollow(uint petId)
		{
			MemoryStream memoryStream = new MemoryStream();
			Proto.Module_38.write_38_17(memoryStream, petId);
			AppNet.gameNet.send(memoryStream, 38, 17);
		}
	}
}
