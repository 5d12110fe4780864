/*
 * Handles the server's replies to collecting: a start reply, an end reply that carries the
 * gathered goods, and a quit reply. Each reply becomes event 38 or 39 on CollectMode. CollectView
 * listens for these events to show or hide its progress bar and to clear the current collect id.
 * Gathered goods are passed to CommonNewItemsAlertView.
 */
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Com.Game.Module.CommonNewItemsAlert;
using Proto;

public class CollectControl : BaseControl<CollectControl>
{
	protected override void NetListener()
	{
		AppNet.main.addCMD("15873", new NetMsgCallback(Fun_62_1));
		AppNet.main.addCMD("15874", new NetMsgCallback(Fun_62_2));
		AppNet.main.addCMD("15875", new NetMsgCallback(Fun_62_3));
	}

	private void Fun_62_1(INetData data)
	{
		CollectStartMsg_62_1 collectStartMsg_62_ = new CollectStartMsg_62_1();
		collectStartMsg_62_.read(data.GetMemoryStream());
		// Only a zero code starts the bar with event 38. Any other code raises event 39, so the id
		// the view claimed while waiting is cleared, and then the error is shown.
		if (collectStartMsg_62_.code == 0)
		{
			Singleton<CollectMode>.Instance.DataUpdateWithParam(38, collectStartMsg_62_.id);
		}
		else
		{
			Singleton<CollectMode>.Instance.DataUpdateWithParam(39, collectStartMsg_62_.id);
			ErrorCodeManager.ShowError(collectStartMsg_62_.code);
		}
	}

	private void Fun_62_2(INetData data)
	{
		CollectEndMsg_62_2 collectEndMsg_62_ = new CollectEndMsg_62_2();
		collectEndMsg_62_.read(data.GetMemoryStream());
		// Event 39 is raised before the code is checked, so the view leaves the collecting state
		// even when the end fails.
		Singleton<CollectMode>.Instance.DataUpdateWithParam(39, collectEndMsg_62_.id);
		if (collectEndMsg_62_.code != 0)
		{
			ErrorCodeManager.ShowError(collectEndMsg_62_.code);
			return;
		}
		if (collectEndMsg_62_.goods.Count == 0)
		{
			MessageManager.Show(LanguageManager.GetWord("CollectControl_100"), MessageManager.ShowType.NORMAL);
			return;
		}
		// Each key/value pair is queued with addOneGoods; addComplete then opens the popup once
		// for the whole batch.
		for (int i = 0; i < collectEndMsg_62_.goods.Count; i++)
		{
			Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(collectEndMsg_62_.goods[i].key, collectEndMsg_62_.goods[i].val);
		}
		Singleton<CommonNewItemsAlertView>.Instance.addComplete();
	}

	private void Fun_62_3(INetData data)
	{
		CollectQuitMsg_62_3 collectQuitMsg_62_ = new CollectQuitMsg_62_3();
		collectQuitMsg_62_.read(data.GetMemoryStream());
		// The parameter is boxed as a uint because the view unboxes it with a (uint) cast; a plain
		// int 0 would fail that cast.
		Singleton<CollectMode>.Instance.DataUpdateWithParam(39, 0u);
	}
}
