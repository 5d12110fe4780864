/*
 * Connects the mount module to the game server. NetListener registers one handler per reply type
 * and then asks for the mount list right away. Each handler parses its message from the packet
 * stream, shows the error code if it is nonzero, and otherwise passes the payload to a MountMode
 * method, which owns the data and notifies views. The public methods each write one request with
 * Module_66 and send it with module byte 0x42 and a sub-command byte from 0x01 to 0x07. For
 * training, only the train reply raises view code 11 here. When the roll was automatic, that same
 * reply also saves the talents.
 */
using com.game;
using com.game.Public.Message;
using com.game.module.Role;
using Com.Game.Utils;
using Proto;
using com.game.manager;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;
using com.game.module.test;
using com.game.data;
using com.net.interfaces;

/// <summary>
///坐骑控制器
/// </summary>
public class MountControl : BaseControl<MountControl>
{
    /// <summary>
    /// Handlers are keyed by string command ids. GetMountInfo runs last, so the info reply always
    /// finds Fun_66_1 already registered.
    /// </summary>
    protected override void NetListener()
    {
        AppNet.main.addCMD("16897", Fun_66_1);//获取坐骑信息
        AppNet.main.addCMD("16898", Fun_66_2);//获取坐骑
        AppNet.main.addCMD("16899", Fun_66_3);//骑乘
        AppNet.main.addCMD("16900", Fun_66_4);//喂养
        AppNet.main.addCMD("16901", Fun_66_5);//培养
        AppNet.main.addCMD("16902", Fun_66_6);//保存属性
        AppNet.main.addCMD("16903", Fun_66_7);//坐骑进化
        AppNet.main.addCMD("16904", Fun_66_8);//坐骑属性,战斗力更新
        GetMountInfo();
    }

    /// <summary>
    /// 坐骑信息
    /// </summary>
    /// <param name="data"></param>
    void Fun_66_1(INetData data)
    {
        // The info and attribute-update replies carry no code field, so they always go straight to
        // MountMode.
        MountInfoMsg_66_1 msg = new MountInfoMsg_66_1();
        msg.read(data.GetMemoryStream());
        MountMode.Instance.OnMountList(msg.list);
    }
    /// <summary>
    /// 获取坐骑
    /// </summary>
    /// <param name="data"></param>
    void Fun_66_2(INetData data)
    {
        MountGetMsg_66_2 msg = new MountGetMsg_66_2();
        msg.read(data.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        // Only the first element of the mount list is used.
        MountMode.Instance.OnGetMount(msg.mount[0]);
    }
    /// <summary>
    /// 骑乘
    /// </summary>
    /// <param name="data"></param>
    void Fun_66_3(INetData data)
    {
        MountRideMsg_66_3 msg = new MountRideMsg_66_3();
        msg.read(data.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        // oldId is passed along with the new id and grade to MountMode.OnRide.
        MountMode.Instance.OnRide(msg.id, msg.grade, msg.oldId);
    }
    /// <summary>
    /// 喂养
    /// </summary>
    /// <param name="data"></param>
    void Fun_66_4(INetData data)
    {
        MountFeedMsg_66_4 msg = new MountFeedMsg_66_4();
        msg.read(data.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        MountMode.Instance.OnFeed(msg.id, msg.lvl, msg.exp);
    }
    /// <summary>
    /// 培养
    /// </summary>
    /// <param name="data"></param>
    void Fun_66_5(INetData data)
    {
        MountTrainMsg_66_5 msg = new MountTrainMsg_66_5();
        msg.read(data.GetMemoryStream());
        if (msg.code == 0)
        {
            // listTrain must be set before DataUpdate(11), because the view's updateProperty reads
            // it when handling that code.
            MountMode.Instance.listTrain = msg.value;
            MountMode.Instance.DataUpdate(11);
            if (msg.isAuto)
            {
                // For an automatic roll the server reply carries the talents, and applying them
                // here replaces the separate save step used by manual rolls.
                MountMode.Instance.OnTrainSave(msg.id, msg.talent);
            }
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
    }
    /// <summary>
    /// 保存属性
    /// </summary>
    /// <param name="data"></param>
    void Fun_66_6(INetData data)
    {
        MountTrainSaveMsg_66_6 msg = new MountTrainSaveMsg_66_6();
        msg.read(data.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        // The saved values go to OnTrainSave, the same method the automatic train path uses.
        MountMode.Instance.OnTrainSave(msg.id, msg.value);
    }
    /// <summary>
    /// 坐骑进化
    /// </summary>
    /// <param name="data"></param>
    void Fun_66_7(INetData data)
    {
        MountEvolveMsg_66_7 msg = new MountEvolveMsg_66_7();
        msg.read(data.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        MountMode.Instance.OnMountEvolve(msg.id, msg.star);
    }
    /// <summary>
    /// 坐骑属性更新
    /// </summary>
    /// <param name="data"></param>
    void Fun_66_8(INetData data)
    {
        MountAttrUpdateMsg_66_8 msg = new MountAttrUpdateMsg_66_8();
        msg.read(data.GetMemoryStream());
        // The new fight point and attribute list are passed together for this mount id.
        MountMode.Instance.OnAttrUpdate(msg.id, msg.fightPoint, msg.attr);
    }
    /// <summary>
    /// 获取坐骑信息
    /// </summary>
    public void GetMountInfo()
    {
        MemoryStream ms = new MemoryStream();
        // The info request always sends 0 as its argument.
        Module_66.write_66_1(ms, 0);
        AppNet.gameNet.send(ms, 0x42, 0x01);
    }
    /// <summary>
    /// 获取坐骑
    /// </summary>
    /// <param name="id">坐骑溃</param>
    public void GetMount(uint id)
    {
        MemoryStream ms = new MemoryStream();
        Module_66.write_66_2(ms, id);
        AppNet.gameNet.send(ms, 0x42, 0x02);
    }
    /// <summary>
    /// 骑乘
    /// </summary>
    /// <param name="id">坐骑id</param>
    /// <param name="grade">坐骑等级ID</param>
    public void MountRide(uint id, byte grade)
    {
        MemoryStream ms = new MemoryStream();
        Module_66.write_66_3(ms, id, grade);
        AppNet.gameNet.send(ms, 0x42, 0x03);
    }
    /// <summary>
    /// 喂养
    /// </summary>
    /// <param name="id"></param>
    /// <param name="listGoods"></param>
    public void request66_4(uint id, List<PKeyValue> listGoods)
    {
        MemoryStream ms = new MemoryStream();
        Module_66.write_66_4(ms, id, listGoods);
        AppNet.gameNet.send(ms, 0x42, 0x04);
    }
    /// <summary>
    /// 培养
    /// </summary>
    public void request66_5(uint id, bool isAuto)
    {
        MemoryStream ms = new MemoryStream();
        Module_66.write_66_5(ms, id, isAuto);
        AppNet.gameNet.send(ms, 0x42, 0x05);
    }
    /// <summary>
    /// 保存培养
    /// </summary>
    public void request66_6(uint id)
    {
        MemoryStream ms = new MemoryStream();
        Module_66.write_66_6(ms, id);
        AppNet.gameNet.send(ms, 0x42, 0x06);
    }
    /// <summary>
    /// 进阶
    /// </summary>
    /// <param name="id">坐骑id</param>
    /// <param name="autoBuy">是否自动购买道具</param>
    public void MountEvolv(uint id, bool autoBuy)
    {
        MemoryStream ms = new MemoryStream();
        // The auto-buy flag goes over the wire as one byte: 1 for true, 0 for false.
        Module_66.write_66_7(ms, id, (byte)(autoBuy ? 1 : 0));
        AppNet.gameNet.send(ms, 0x42, 0x07);
    }
}
