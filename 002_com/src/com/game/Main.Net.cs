/*
 * Main's network part: the command table that the controls fill with addCMD, the connection to
 * AppNet.ip/AppNet.port, and the dispatch of the server's messages on the main thread. A lost
 * connection is made again every few seconds; after that the modules drop what they kept of it.
 */
using System.Collections.Generic;
using UnityEngine;
using com.net;
using com.net.interfaces;
using com.game.module.test;

namespace com.game
{
    public partial class Main : MonoBehaviour
    {
        private const float RECONNECT_INTERVAL = 3f;
        private readonly Dictionary<string, NetMsgCallback> cmdTable = new Dictionary<string, NetMsgCallback>();
        private bool wasConnected;
        private float lastReConnectTime;

        public bool connected
        {
            get { return AppNet.gameNet != null && AppNet.gameNet.connected; }
        }

        /// <summary>
        /// Registers a handler for a command code ("258" for module 1, command 2). Several handlers
        /// of one code are all called, in the order they were added.
        /// </summary>
        public void addCMD(string cmd, NetMsgCallback handler)
        {
            NetMsgCallback old;
            cmdTable.TryGetValue(cmd, out old);
            cmdTable[cmd] = old + handler;
        }

        /// <summary>Connects AppNet.gameNet to AppNet.ip:AppNet.port.</summary>
        public bool ConnectServer()
        {
            if (AppNet.gameNet == null)
            {
                AppNet.gameNet = NetFactory.newSocket();
            }
            wasConnected = AppNet.gameNet.connect(AppNet.ip, AppNet.port);
            return wasConnected;
        }

        /// <summary>Called from Update: hands each received message to its handlers.</summary>
        internal void DispatchNet()
        {
            if (AppNet.gameNet == null)
            {
                return;
            }
            if (wasConnected && !AppNet.gameNet.connected && Time.time - lastReConnectTime >= RECONNECT_INTERVAL)
            {
                lastReConnectTime = Time.time;
                ReConnect();
            }
            INetData data;
            while ((data = AppNet.gameNet.receive()) != null)
            {
                string cmd = data.GetCMD();
                NetMsgCallback handler;
                if (cmdTable.TryGetValue(cmd, out handler))
                {
                    handler(data);
                }
                else
                {
                    Debug.Log("unknown command " + cmd + " dropped");
                }
            }
        }

        private void ReConnect()
        {
            if (!AppNet.gameNet.connect(AppNet.ip, AppNet.port))
            {
                return;
            }
            Singleton<Assets.Scripts.com.game.module.Power.PowerControl>.Instance.OnReConnect();
            Singleton<Assets.Scripts.com.game.module.Flower.FlowerControl>.Instance.OnReConnect();
            Singleton<com.game.module.Quiz.QuizMode>.Instance.OnReConnect();
            Singleton<com.game.module.GiftLuckyRoulette.GiftLuckyRouletteRewardView>.Instance.OnReConnect();
            Singleton<Com.Game.Module.PvpDuel.PVPDuelView>.Instance.OnReConnect();
            Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.OnReConnect();
            Singleton<Com.Game.Module.LuckDraw.HunXiaRewardView>.Instance.OnReConnect();
            Singleton<Com.Game.Module.LuckDraw.LuckDrawView>.Instance.OnReConnect();
            Singleton<Com.Game.Module.Adventure.AdventureView>.Instance.OnReConnect();
            Singleton<ExperienceView>.Instance.OnReConnect();
        }
    }
}
