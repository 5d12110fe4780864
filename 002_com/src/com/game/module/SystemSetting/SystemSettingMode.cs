/*
 * Holds the player's settings and the map line state. Settings start at the field defaults;
 * ReadSystemSettingFromLocal overwrites them from PlayerPrefs, using the current values as
 * fallbacks, and SaveSystemSettingToLocal writes them back. Flags are stored as 1 or 0. The two
 * request methods send line queries to the game server.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.SystemSetting
{
    /// <summary>
    /// 系统设置：音量、画质、屏蔽玩家、主界面聊天、语音频道，存在本地；当前分线与分线列表(4_32)。
    /// </summary>
    public class SystemSettingMode : BaseMode<SystemSettingMode>
    {
        /// <summary>
        /// Possible values of GameQuality; GOOD is the default.
        /// </summary>
        public const int GAME_QUALITY_BAD = 0;
        public const int GAME_QUALITY_FILTER = 1;
        public const int GAME_QUALITY_GOOD = 2;

        public int SceneVolumn = 50;
        public int EffectVolumn = 70;
        public int GameQuality = GAME_QUALITY_GOOD;
        public bool HidePlayer;
        public bool HideMainViewChat;
        public bool WorldVoice = true;
        public bool GuildVoice = true;
        public bool TeamVoice = true;
        public bool PrivateVoice = true;
        /// <summary>
        /// Current line and all lines, filled from server replies. My_instance also changes on a
        /// successful switch.
        /// </summary>
        public uint My_instance;
        public List<uint> MyMap_instance = new List<uint>();

        public bool HidePlayerInMap
        {
            get { return HidePlayer; }
        }

        public void ReadSystemSettingFromLocal()
        {
            // Defaults apply when a key was never saved, so a first run gets 50, 70, good quality
            // and all voice channels on.
            SceneVolumn = PlayerPrefs.GetInt("SceneVolumn", SceneVolumn);
            EffectVolumn = PlayerPrefs.GetInt("EffectVolumn", EffectVolumn);
            GameQuality = PlayerPrefs.GetInt("GameQuality", GameQuality);
            // Only a stored 1 reads as true; any other number is false.
            HidePlayer = PlayerPrefs.GetInt("HidePlayer", HidePlayer ? 1 : 0) == 1;
            HideMainViewChat = PlayerPrefs.GetInt("HideMainViewChat", HideMainViewChat ? 1 : 0) == 1;
            WorldVoice = PlayerPrefs.GetInt("WorldVoice", WorldVoice ? 1 : 0) == 1;
            GuildVoice = PlayerPrefs.GetInt("GuildVoice", GuildVoice ? 1 : 0) == 1;
            TeamVoice = PlayerPrefs.GetInt("TeamVoice", TeamVoice ? 1 : 0) == 1;
            PrivateVoice = PlayerPrefs.GetInt("PrivateVoice", PrivateVoice ? 1 : 0) == 1;
        }

        public void SaveSystemSettingToLocal()
        {
            PlayerPrefs.SetInt("SceneVolumn", SceneVolumn);
            PlayerPrefs.SetInt("EffectVolumn", EffectVolumn);
            PlayerPrefs.SetInt("GameQuality", GameQuality);
            PlayerPrefs.SetInt("HidePlayer", HidePlayer ? 1 : 0);
            PlayerPrefs.SetInt("HideMainViewChat", HideMainViewChat ? 1 : 0);
            PlayerPrefs.SetInt("WorldVoice", WorldVoice ? 1 : 0);
            PlayerPrefs.SetInt("GuildVoice", GuildVoice ? 1 : 0);
            PlayerPrefs.SetInt("TeamVoice", TeamVoice ? 1 : 0);
            PlayerPrefs.SetInt("PrivateVoice", PrivateVoice ? 1 : 0);
            // Writes the prefs to storage now instead of waiting for the application to quit.
            PlayerPrefs.Save();
        }

        public void RequestMy_instance()
        {
            // Sent with an empty body.
            AppNet.gameNet.send(new MemoryStream(), 4, 32);
        }

        public void RequestMyMap_instance(uint instance)
        {
            MemoryStream ms = new MemoryStream();
            // The body is the wanted line, written as one uint.
            Proto.proto_util.writeUInt(ms, instance);
            AppNet.gameNet.send(ms, 4, 33);
        }
    }
}
