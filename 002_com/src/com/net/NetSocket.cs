/*
 * TCP connection to the game server. Frames go out through NetData.Encode; the server's frames are
 * a 2-byte length (the bytes that follow) and a body of module, command and payload. A background
 * thread reads them into a queue, which receive empties on the main thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace com.net
{
    public class NetSocket : com.net.interfaces.ISocket
    {
        /// <summary>The key of the send checksum; zero leaves it zero.</summary>
        public static uint crypto;

        TcpClient client;
        NetworkStream stream;
        /// <summary>
        /// Shared by the reader thread, which enqueues, and the main thread, which dequeues in
        /// receive; each access locks the queue itself.
        /// </summary>
        readonly Queue<NetData> received = new Queue<NetData>();
        /// <summary>
        /// Volatile so the main thread sees the change when the reader thread clears it after its
        /// stream ends.
        /// </summary>
        volatile bool isConnected;

        public bool connected
        {
            get { return isConnected; }
        }

        public bool connect(string ip, int port)
        {
            // Dropping the earlier connection first means its reader thread no longer matches
            // stream, so it cannot clear isConnected for the new one.
            close();
            try
            {
                client = new TcpClient();
                client.Connect(ip, port);
                client.NoDelay = true;
                stream = client.GetStream();
            }
            catch (Exception e)
            {
                Debug.LogWarning("connect " + ip + ":" + port + " failed: " + e.Message);
                // Leaves no client behind, so a later close has nothing to close.
                client = null;
                return false;
            }
            isConnected = true;
            Thread reader = new Thread(readFrames);
            reader.IsBackground = true;
            // The reader gets the stream as its argument and keeps its own connection even after
            // the field is replaced; as a background thread it does not keep the process alive.
            reader.Start(stream);
            return true;
        }

        public void send(MemoryStream msdata, byte module, byte cmd)
        {
            // Frames sent while disconnected are dropped, not held for later.
            if (!isConnected)
            {
                Debug.LogWarning("not connected, dropped " + module + "_" + cmd);
                return;
            }
            byte[] frame = NetData.Encode(msdata, module, cmd);
            try
            {
                stream.Write(frame, 0, frame.Length);
            }
            catch (Exception e)
            {
                Debug.LogWarning("send " + module + "_" + cmd + " failed: " + e.Message);
                // A failed write only clears isConnected; the client stays open until close or
                // connect.
                isConnected = false;
            }
        }

        public com.net.interfaces.INetData receive()
        {
            lock (received)
            {
                // One frame per call, or null when none is waiting.
                return received.Count > 0 ? received.Dequeue() : null;
            }
        }

        public void close()
        {
            isConnected = false;
            if (client != null)
            {
                client.Close();
                client = null;
                stream = null;
            }
        }

        void readFrames(object state)
        {
            NetworkStream input = (NetworkStream)state;
            byte[] head = new byte[2];
            try
            {
                while (readFull(input, head))
                {
                    // Each pass reads the 2-byte head, then exactly that many body bytes; e.g. a
                    // length of 6 reads two bytes of module and command and four of payload.
                    byte[] body = new byte[Proto.ByteUtil.Byte2Int(head)];
                    if (!readFull(input, body))
                    {
                        break;
                    }
                    // A body under 2 bytes cannot hold module and command, so it is skipped and
                    // reading goes on with the next head.
                    if (body.Length < 2)
                    {
                        Debug.LogWarning("short frame of " + body.Length + " bytes dropped");
                        continue;
                    }
                    lock (received)
                    {
                        received.Enqueue(new NetData(body));
                    }
                }
            }
            catch (Exception)
            {
            }
            // Read errors, including those caused by close, end the loop quietly; only the reader
            // of the current stream marks the connection lost.
            if (stream == input)
            {
                isConnected = false;
            }
        }

        static bool readFull(NetworkStream input, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                // Read may return fewer bytes than asked, so it loops; 0 means the stream ended
                // before the buffer filled, which gives false.
                int n = input.Read(buffer, read, buffer.Length - read);
                if (n <= 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }
    }
}
