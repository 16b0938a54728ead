/*
 * Sends log lines to a TCP server from a background thread. Callers on any thread pass lines to
 * SendLog, which encodes each one into a NetLogPacket and appends it to a lock-guarded queue. The
 * worker thread started by Init runs Update about every 100 ms. Each pass either starts a
 * non-blocking connect, checks one in progress, or drains the queue through SendLogToServer. Stop
 * ends the loop, and the worker then closes the socket.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Collections;

/// <summary>
/// Encoded bytes of one log entry, plus how many of them have been written to the socket so far;
/// send_length grows until it equals buff.Length.
/// </summary>
internal class NetLogPacket
{
    public byte[] buff;
    public int send_length;
}

class LogReport
{
    Socket m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
    ArrayList m_writeList = new ArrayList();
    ArrayList m_readList = new ArrayList();
    /// <summary>
    /// Pending packets shared by SendLog callers and the worker thread; every access locks on this
    /// list itself.
    /// </summary>
    LinkedList<NetLogPacket> m_need_send_log = new LinkedList<NetLogPacket>();
    bool m_b_connected;
    bool m_b_connecting;
    /// <summary>
    /// Packet being written, taken from the queue head; null when nothing is in flight. It survives
    /// Reset, so a packet that was cut off goes out again on the next connection.
    /// </summary>
    NetLogPacket m_send_packet;
    bool m_b_stop;
    string m_address = "127.0.0.1";
    int m_port = 10086;
    int m_last_check_time = 0;
    int m_check_time = 100;


    public LogReport()
    {

    }

    public void Stop()
    {
        m_b_stop = true;
    }

    public void SendLog(int type, string log)
    {
        lock (m_need_send_log)
        {
            // Drops the oldest entry to cap the backlog; since the check runs before adding, the
            // queue can hold up to 101 packets.
            if (m_need_send_log.Count > 100)
            {
                m_need_send_log.RemoveFirst();
            }
            var p = TransToLogPacket(type, log);
            m_need_send_log.AddLast(p);
        }
    }

    public void Init(string address,int port)
    {
        // Non-blocking mode makes Connect, Select and Send return at once instead of stalling the
        // worker.
        m_socket.Blocking = false;
        m_address = address;
        m_port = port;
        Thread t =  new Thread(Run);
        t.IsBackground = true;
        t.Start();
    }

    void Run()
    {
        while(!m_b_stop)
        {
            Update();
        }    
        m_socket.Close();
    }

    void Update()
    {
        //throttling
        if (Environment.TickCount - m_last_check_time <= m_check_time)
        {
            return;
        }
        m_last_check_time = Environment.TickCount;

        if (m_b_connected == false)
        {
            if (m_b_connecting == false)
            {
                Connect();
            }
            else
            {
                CheckConnect();
            }
        }
        else
        {
            m_readList.Clear();
            m_writeList.Clear();
            m_readList.Add(m_socket);
            m_writeList.Add(m_socket);
            try
            {
                // A zero timeout turns Select into a poll; afterwards each list keeps the socket
                // only if it is ready for that direction.
                Socket.Select(m_readList, m_writeList, null, 0);
            }
            catch (SocketException e)
            {
                LogWrapper.LogError("LogReport ProcessEvents ERROR " + e.Message);
                return;
            }

            // Nothing is expected back from the server, so any readability (incoming data or a
            // closed peer) drops the connection.
            if (m_readList.Count > 0)
            {
                LogWrapper.LogError("LogReport ERROR m_readList.Count > 0");
                Reset();
                return;
            }
        
            //发送
            if (m_writeList.Count > 0)
            {
                bool more = true;
                // At most 50 send steps per pass, ending early once SendLogToServer reports no
                // progress.
                int i = 50;
                while(i-- > 0 && more)
                {
                    more = SendLogToServer();
                }
            }

        }

    }


    void Connect()
    {
        try
        {
            m_socket.Connect(m_address, m_port);
            m_b_connected = true;
            m_b_connecting = false;
            LogWrapper.LogInfo(" LogReport Connecting success ConnectorStatus.CS_Connected ");
        }
        catch (SocketException e)
        {
            // A non-blocking connect raises WouldBlock while the handshake runs; both paths set
            // m_b_connecting, so the next Update goes to CheckConnect.
            if (e.SocketErrorCode == SocketError.WouldBlock)
            {
                m_b_connected = false;
                m_b_connecting = true;
                return ;
            }

            m_b_connected = false;
            m_b_connecting = true;
        }
    }

    void CheckConnect()
    {
        m_writeList.Clear();
        m_writeList.Add(m_socket);
        try
        {
            Socket.Select(null, m_writeList, null, 0);
        }
        catch (SocketException e)
        {
            LogWrapper.LogError("LogReport Connector Check " + e.Message);
            m_socket.Close();
            m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            m_socket.Blocking = false;
            m_b_connecting = false;
            return;
        }
        // A writable socket means the connect attempt finished; SO_ERROR is 0 when it succeeded.
        if (m_writeList.Count > 0)
        {
            int so_error = Convert.ToInt32(m_socket.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Error));
            if (so_error == 0)
            {
                LogWrapper.LogInfo("LogReport CheckConnect success ConnectorStatus.CS_Connected ");
                m_b_connected = true;
                m_b_connecting = false;
            }
            else
            {
                Connect();
            }
        }
        else
        {
           Connect();
        }
    }

    /// <summary>
    /// Little-endian, with byte 0 lowest; for example, 300 (0x012C) gives {0x2C, 0x01, 0x00, 0x00}.
    /// </summary>
    public byte[] intToBytes(int value)
    {
        byte[] src = new byte[4];
        src[3] = (byte)((value & 0xFF000000) >> 24);
        src[2] = (byte)((value & 0x00FF0000) >> 16);
        src[1] = (byte)((value & 0x0000FF00) >> 8);
        src[0] = (byte)(value & 0x000000FF);
        return src;
    }

    void Reset()
    {
        m_socket.Close();
        m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        m_socket.Blocking = false;

        m_b_connected = false;
        m_b_connecting = false;

        //发了一半的包在新连接上从头重发
        if (m_send_packet != null && m_send_packet.send_length < m_send_packet.buff.Length)
        {
            m_send_packet.send_length = 0;
        }
    }
    private struct LogMsg
    {
        public int log_type;
        public string log_msg; 
        public LogMsg(int type,string msg)
        {
            log_type = type;
            log_msg = msg;
        }
    }

    //内容格式:  大小 + 类型 + 日志
    public NetLogPacket TransToLogPacket(int log_type,string log_msg)
    {
        // Layout is the message byte count, then the type, both as 4-byte little-endian values,
        // then the Encoding.Default bytes. For example, type 1 with a 2-byte message gives 10
        // bytes: 02 00 00 00 01 00 00 00 and then the message.
        var p = new NetLogPacket();
        byte[] log_msg_buf = Encoding.Default.GetBytes(log_msg);

        byte[] type_buf = intToBytes(log_type);
        byte[] length = intToBytes(log_msg_buf.Length);

        p.buff = new byte[log_msg_buf.Length + type_buf.Length + length.Length];

        length.CopyTo(p.buff, 0);
        type_buf.CopyTo(p.buff, length.Length);

        log_msg_buf.CopyTo(p.buff, type_buf.Length + length.Length);
        
       return p;
    }

    bool SendLogToServer()
    {
        // Dequeues only when nothing is in flight, holding the lock just for the dequeue.
        if (m_send_packet == null)
        {
            lock (m_need_send_log)
            {
                if (m_need_send_log.Count > 0)
                {
                    m_send_packet = m_need_send_log.First.Value;
                    m_need_send_log.RemoveFirst();
                }
            }
        }

        if (m_send_packet == null)
        {
            return false;
        }

        // Releases a completed packet and returns true, so the loop in Update moves on to the next
        // one.
        if (m_send_packet.buff.Length == m_send_packet.send_length)
        {
            m_send_packet = null;
            return true;
        }

        try
        {
            // Send may write fewer bytes than requested; send_length keeps the offset. For
            // example, with a 10-byte packet of which 6 bytes were sent, the next call sends 4
            // bytes from offset 6.
            var res = m_socket.Send(m_send_packet.buff , m_send_packet.send_length, m_send_packet.buff.Length - m_send_packet.send_length ,SocketFlags.None);
            m_send_packet.send_length += res;
            return true;
        }
        catch (SocketException e)
        {
            // A full send buffer leaves the offset untouched for a later pass; any other error
            // drops the connection through Reset.
            if (e.SocketErrorCode == SocketError.WouldBlock || e.SocketErrorCode == SocketError.IOPending)
            {
                return false;
            }
            else
            {
                Reset();
                return false;
            }
        }
    }
}
