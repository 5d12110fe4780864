using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using com.game;
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;
using Xunit;

/// <summary>The protocol job: NetData's frames and proto_util's encoding against the GameServer stand-in's TCP side.</summary>
public class ProtocolTests
{
    // Main's Start would run the whole start-up and bind every control to this Main, so the
    // tests call Update's dispatch alone.
    private static readonly MethodInfo DispatchNet = typeof(Main).GetMethod("DispatchNet", BindingFlags.Instance | BindingFlags.NonPublic);

    [Fact]
    public void TheServerDecodesTheClientsFramesAndTheirFields()
    {
        using (Server server = new Server(Game.NewFolder(), ""))
        {
            ISocket net = NetFactory.newSocket();
            Assert.True(net.connect("127.0.0.1", server.TcpPort));
            MemoryStream first = new MemoryStream();
            // The expected hex below shows each field written big-endian at its own width: 300
            // becomes the two bytes 012c, and uint.MaxValue becomes ffffffff.
            Module_13.write_13_14(first, 0x0102030405060708UL, 9, 0x0A0B0C0D, 300, 2, 1, uint.MaxValue);
            net.send(first, 13, 14);
            MemoryStream second = new MemoryStream();
            // Strings go out as a 16-bit count and then, for each string, a 16-bit byte length and
            // its UTF-8 bytes, so 汉 is 0003 e6b189.
            Module_29.write_29_44(second, new List<string> { "ab", "汉" });
            net.send(second, 29, 44);
            // Waits for the later frame's line before closing, since both frames were sent in
            // order on the same connection.
            Assert.True(Until(() => server.Output.Contains("recv 29_44")), server.Output);
            net.close();
            Assert.Contains("recv 13_14 0102030405060708000000090a0b0c0d012c020000000000000001ffffffff\n", server.Output);
            Assert.Contains("recv 29_44 0002000261620003e6b189\n", server.Output);
        }
    }

    [Fact]
    public void AFrameOfTheServerReachesTheHandlerOfItsCommand()
    {
        ChoujiangRankMsg_33_5 msg = null;
        // Handlers are keyed by module times 256 plus command, so 33_5 is 8453, and 250_250 below
        // is the 64250 in the log.
        Run("send 33_5 u32:1 u32:4000000000 u32:3 str:\"王者\" u16:2 u8:1 str:\"ab\" u32:70000 u8:2 str:\"\" u32:5\n",
            main => main.addCMD("8453", data => { msg = new ChoujiangRankMsg_33_5(); msg.read(data.GetMemoryStream()); }),
            () => msg != null);
        Assert.Equal(4000000000u, msg.diam);
        Assert.Equal("王者", msg.oldFirst);
        Assert.Equal(2, msg.rankList.Count);
        Assert.Equal("ab", msg.rankList[0].name);
        Assert.Equal(70000u, msg.rankList[0].diam);
        Assert.Equal(5u, msg.rankList[1].diam);
    }

    [Theory]
    [InlineData("raw 0001ff", "short frame of 1 bytes dropped")]
    [InlineData("send 250_250 u8:1", "unknown command 64250 dropped")]
    public void ABadFrameIsLoggedAndDroppedAndTheNextStillArrives(string bad, string logged)
    {
        StringBuilder log = new StringBuilder();
        ChatReqMsg_10_1 msg = null;
        // The log callback is process-wide, so it is registered and cleared inside the same lock
        // that Run takes again on this thread.
        lock (Game.InProcess)
        {
            Application.RegisterLogCallback((text, stack, type) => { lock (log) log.AppendLine(text); });
            // The good frame after the bad one proves that the stream stays in step after a frame
            // is dropped.
            Run(bad + "\nsend 10_1 u16:7 u8:3\n",
                main => main.addCMD("2561", data => { ChatReqMsg_10_1 m = new ChatReqMsg_10_1(); m.read(data.GetMemoryStream()); msg = m; }),
                () => msg != null);
            Application.RegisterLogCallback(null);
        }
        Assert.Equal(7, msg.code);
        lock (log) Assert.Contains(logged, log.ToString());
    }

    [Fact]
    public void ARecordMissingAtTheEndOfAFrameIsLeftEmpty()
    {
        TrumpGetShowMsg_38_22 msg = null;
        // The frame carries only the code, so reading runs out before trumpInfo.
        Run("send 38_22 u16:5\n",
            main => main.addCMD("9750", data => { TrumpGetShowMsg_38_22 m = new TrumpGetShowMsg_38_22(); m.read(data.GetMemoryStream()); msg = m; }),
            () => msg != null);
        Assert.Equal(5, msg.code);
        Assert.Equal(0u, msg.trumpInfo.id);
    }

    // Connects a Main to a stand-in playing the scenario and dispatches until done says so.
    private static void Run(string scenario, Action<Main> register, Func<bool> done)
    {
        using (Server server = new Server(Game.NewFolder(), scenario))
        {
            lock (Game.InProcess)
            {
                Game.NewScene();
                Main main = new GameObject("Main").AddComponent<Main>();
                register(main);
                AppNet.ip = "127.0.0.1";
                AppNet.port = server.TcpPort;
                Assert.True(main.ConnectServer());
                bool finished = Until(() =>
                {
                    // Each poll handles the frames queued so far on this thread, then checks the
                    // handler's result.
                    DispatchNet.Invoke(main, null);
                    return done();
                });
                // Closes before the assert so the connection is not left open when the scenario
                // times out.
                AppNet.gameNet.close();
                Assert.True(finished, server.Output);
            }
        }
    }

    private static bool Until(Func<bool> condition)
    {
        // 500 tries ten milliseconds apart give the condition about five seconds.
        for (int i = 0; i < 500; i++)
        {
            if (condition())
            {
                return true;
            }
            Thread.Sleep(10);
        }
        return false;
    }
}
