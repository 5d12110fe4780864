/*
 * Defines the four collect event codes and turns collect actions into either local events for
 * CollectView or outgoing messages.
 */
using System.IO;
using com.game;
using com.game.module.test;
using Proto;

public class CollectMode : BaseMode<CollectMode>
{
	public const byte EVENT_COLLECTSTART = 38;

	public const byte EVENT_COLLECTSTOP = 39;

	public const byte EVENT_COLLECTIN = 40;

	public const byte EVENT_COLLECTOUT = 41;

	/// <summary>
	/// Reads the view's id, so it returns true as soon as a start is requested, before the server
	/// confirms it.
	/// </summary>
	public bool IsCollecting()
	{
		return Singleton<CollectView>.Instance.collectId != 0;
	}

	/// <summary>
	/// Raises event 40, which CollectView turns into a start request with CollectType.Trap.
	/// </summary>
	public void CollectIn(uint id)
	{
		DataUpdateWithParam(40, id);
	}

	public void CollectOut(uint id)
	{
		DataUpdateWithParam(41, id);
	}

	/// <summary>
	/// Start, End and Quit each write the id into a fresh stream and send it as message 62 with
	/// sub-id 1, 2 or 3.
	/// </summary>
	public void CollectStart(uint id)
	{
		MemoryStream memoryStream = new MemoryStream();
		Module_62.write_62_1(memoryStream, id);
		AppNet.gameNet.send(memoryStream, 62, 1);
	}

	public void CollectEnd(uint id)
	{
		MemoryStream memoryStream = new MemoryStream();
		Module_62.write_62_2(memoryStream, id);
		AppNet.gameNet.send(memoryStream, 62, 2);
	}

	public void CollectQuit(uint id)
	{
		MemoryStream memoryStream = new MemoryStream();
		Module_62.write_62_3(memoryStream, id);
		AppNet.gameNet.send(memoryStream, 62, 3);
	}
}
