/*
 * The game server connection as the game sees it (AppNet.gameNet).
 */
using System.IO;

namespace com.net.interfaces
{
    public interface ISocket
    {
        bool connected { get; }

        bool connect(string ip, int port);

        void send(MemoryStream msdata, byte module, byte cmd);

        INetData receive();

        void close();
    }
}
