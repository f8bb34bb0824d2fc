/*
 * Keeps a TCP link to a device service and exchanges text messages with it in the BEGIN_MESSAGE to
 * END_MESSAGE format. A 50 ms Windows Forms timer polls the socket and appends decoded UTF-8 text
 * to m_buffer. ZalterixFramer cuts complete messages off that buffer and ZalterixDecoder decodes
 * them; each decoded message updates the USB and WiFi flags and raises MessageEvent. A request
 * method sends one message and, unless InitWaitFor exempts it, spins on Application.DoEvents until
 * a reply of the same type and name arrives or the timeout timer fires. DoEvents is what lets the
 * poll timer tick during that loop. m_waitForType marks the one pending request, and
 * OpenTCPIPConnection must run first to create the client and both timers.
 */
using System;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using Zalterix.ZalterixDeviceService;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace Zalterix.ZalterixDeviceService
{
    public class TDServiceConnection
    {
        public delegate void MessageEventHandler(object sender, ZalterixMessageEventArgs ea);
        /// <summary>
        /// Raised on the UI thread from the poll timer for each decoded message, after the
        /// connection flags are updated.
        /// </summary>
        public event MessageEventHandler MessageEvent;

        /// <summary>
        /// Written only when a request is refused as busy; the constructor binds it to the
        /// TDServiceLog log and source.
        /// </summary>
        private EventLog m_eventLog;

        /// <summary>
        /// Set by the timeout timer's tick and cleared by InitWaitFor and ResetWaitFor; while true
        /// it ends both wait loops.
        /// </summary>
        private bool m_timeout = false;
        /// <summary>
        /// The reply matching the pending type and name, stored by RaiseMessage and checked by
        /// ReceivedAnswer; InitWaitFor clears it for each waiting request.
        /// </summary>
        private ZalterixMessage m_lastMessage = null;
        /// <summary>
        /// Received text not yet framed; a message cut off part way stays here until a later tick
        /// brings its END_MESSAGE.
        /// </summary>
        private string m_buffer = "";
        private Decoder m_utf8Decoder = Encoding.UTF8.GetDecoder();
        /// <summary>
        /// An empty m_waitForType means no request is pending; the busy checks and WaitInitMessage
        /// test it.
        /// </summary>
        private string m_waitForType = "";
        private string m_waitForName = "";
        /// <summary>
        /// Holds the data of the matched reply, not the data that was sent.
        /// </summary>
        private string m_waitForData = "";
        /// <summary>
        /// Set only from incoming state messages in updateConnectionState, and cleared by Connect
        /// before it sends.
        /// </summary>
        private bool m_WiFiconnected = false;
        private bool m_USBconnected = false;
        /// <summary>
        /// Milliseconds before a pending request times out; the setter keeps it at 15000 or more.
        /// </summary>
        private int m_timeOutInterval = 20000;

        private TcpClient m_tCPClient;
        private NetworkStream m_netStream;
        private string m_hostName = "localhost";
        /// <summary>
        /// Defaults for the shorter OpenTCPIPConnection overloads; each open attempt replaces them
        /// with its own values.
        /// </summary>
        private int m_port = 20102;

        /// <summary>
        /// Windows Forms timers tick on the UI thread through its message loop, so they can fire
        /// inside the DoEvents loops below; both stay null until a connection is opened.
        /// </summary>
        private System.Windows.Forms.Timer m_tmrTCPIP;
        private System.Windows.Forms.Timer m_tmrTimeout;

        /// <summary>
        /// Carries one message to MessageEvent handlers; it does not derive from EventArgs, and the
        /// parameterless constructor leaves Message null.
        /// </summary>
        public class ZalterixMessageEventArgs
        {
            private ZalterixMessage m_message;

            public ZalterixMessageEventArgs()
            {
            }

            public ZalterixMessageEventArgs(ZalterixMessage msg)
            {
                m_message = msg;

            }

            public ZalterixMessageEventArgs(string type, string name)
            {
                m_message = new ZalterixMessage(type, name);
            }

            public ZalterixMessageEventArgs(string type, string name, string data)
            {
                m_message = new ZalterixMessage(type, name, data);
            }


            public ZalterixMessage Message
            {
                get { return m_message; }
                set { m_message = value; }
            }
        }

        public TDServiceConnection()
        {
            m_eventLog = new EventLog();
            m_eventLog.Source = "TDServiceLog";
            m_eventLog.Log = "TDServiceLog";

            // Checks the local machine for both the TDServiceLog source and the TDService source;
            // if either is missing it only shows a prompt, and construction goes on.
            if (!EventLog.SourceExists(m_eventLog.Source,".") || !EventLog.SourceExists("TDService"))
            {
                System.Windows.Forms.MessageBox.Show("Please check if ZALTERIX device service is running!");
            }
        }

        public int TimeOutInterval
        {
            get { return m_timeOutInterval; }
            set
            {
                // A value below the floor is raised, so 5000 becomes 15000; a running timer takes
                // the new interval at once, otherwise the next open uses it.
                m_timeOutInterval = value;
                if (m_timeOutInterval < 15000) m_timeOutInterval = 15000;

                if (m_tmrTimeout != null) m_tmrTimeout.Interval = m_timeOutInterval;
            }
        }

        public string HostName
        {
            get { return m_hostName; }
            set { m_hostName = value; }
        }

        public int Port
        {
            get { return m_port; }
            set { m_port = value; }
        }

        public bool Connected
        {
            // Reports the device link as last announced by the service's messages, not whether the
            // TCP socket is open.
            get { return (m_USBconnected || m_WiFiconnected); }
        }

        public bool USBConnected
        {
            get { return (m_USBconnected); }
        }

        public bool OpenTCPIPConnection()
        {
            // Uses the stored host and port, which are localhost and 20102 unless a call has
            // changed them.
            return OpenTCPIPConnection(m_hostName, m_port);
        }

        public bool OpenTCPIPConnection(string host)
        {
            return OpenTCPIPConnection(host, m_port);
        }

        /// <summary>
        /// create the TCP/IP connection to Zalterix device service
        /// </summary>
        /// <param name="host"></param>
        /// <returns>
        /// Returns the status of TCP/IP connection
        /// </returns>
        public bool OpenTCPIPConnection(string host, int port)
        {
            try
            {
                // Closing first also drops any pending request.
                CloseTCPIPConnection();

                // Host and port are stored before connecting, so even a failed attempt changes
                // HostName and Port.
                m_hostName = host;
                m_port = port;

                // open TCP/IP connection
                m_tCPClient = new TcpClient(m_hostName, m_port);
                m_netStream = m_tCPClient.GetStream();

                // create timer to check for incoming TCP/IP events
                m_tmrTCPIP = new System.Windows.Forms.Timer();
                // Polls every 50 ms for received data.
                m_tmrTCPIP.Interval = 50;
                m_tmrTCPIP.Tick += new EventHandler(m_tmrTCPIP_Tick);
                m_tmrTCPIP.Enabled = true;

                // Left disabled here; InitWaitFor starts it for each waiting request and
                // ResetWaitFor stops it.
                m_tmrTimeout = new System.Windows.Forms.Timer();
                m_tmrTimeout.Interval = m_timeOutInterval;
                m_tmrTimeout.Tick += new EventHandler(m_tmrTimeout_Tick);

                return m_tCPClient.Connected;
            }
            catch (Exception)
            {
                return false;
            }
        }

        void m_tmrTimeout_Tick(object sender, EventArgs e)
        {
            // Only raises the flag; the timer keeps ticking until ResetWaitFor disables it.
            m_timeout = true;           
        }

        /// <summary>
        /// TCP/IP timer event
        /// </summary>
        void m_tmrTCPIP_Tick(object sender, EventArgs e)
        {
            #region receive message from service
            byte[] byBuffer = new byte[32];
            // Sized by GetMaxCharCount for the 32-byte read, so GetChars can never overrun it.
            char[] chBuffer = new char[Encoding.UTF8.GetMaxCharCount(byBuffer.Length)];
            // Ticks do nothing before a connection exists or after the socket reports it is
            // closed.
            if (m_tCPClient == null) return;
            if (!m_tCPClient.Connected) return;

            if (m_netStream.DataAvailable)
            {
                Debug.WriteLine(DateTime.Now.ToString("HH:mm.ss.FFF") + " - NetStreamReceive");
                
                int byteCount;
                StringBuilder sb = new StringBuilder();
                
                // Drains only bytes that have already arrived, 32 at a time; the rest of a message
                // still in transit waits in m_buffer for a later tick.
                while (m_netStream.DataAvailable)
                {
                    byteCount = m_netStream.Read(byBuffer, 0, byBuffer.Length);
                    // The decoder keeps a character split across reads until its last bytes arrive.
                    sb.Append(chBuffer, 0, m_utf8Decoder.GetChars(byBuffer, 0, byteCount, chBuffer, 0));
                }
                m_buffer += sb;
                m_buffer = m_buffer.TrimStart();
                
                ZalterixFramer framer = new ZalterixFramer();
                string msg = "";
                // Cuts off each complete message now in m_buffer; nextToken returns an empty
                // string when none is left, which ends the loop and leaves a partial message in
                // place.
                do
                {
                    msg = framer.nextToken(ref m_buffer);
                    if (msg.Length > 0)
                    {
                        ZalterixDecoder decoder = new ZalterixDecoder();
                        // A message lacking TYPE, NAME or a data block decodes to null and is
                        // dropped without an event.
                        ZalterixMessage tmc = (ZalterixMessage)decoder.decode(Encoding.UTF8.GetBytes(msg));
                        if (tmc != null)
                        {
                            Debug.WriteLine(DateTime.Now.ToString("HH:mm.ss.FFF") + " - Raising Message: " + tmc.MessageName + "  Size: " + tmc.Data.Length.ToString());
                            // Flags are updated before the event, so handlers already see the new
                            // state.
                            updateConnectionState(tmc);
                            RaiseMessage(tmc);
                        }
                    }
                } while (msg.Length > 0);
                
            }
            #endregion
        }

        private void updateConnectionState(ZalterixMessage msg)
        {
            // Only the exact texts "True" and "False" change a flag, and any other data leaves it
            // as it was. For example, ConnectionState or PnPRemove with False clears the USB flag,
            // and WiFiConnected with True sets the WiFi flag.
            if (msg.MessageName == "ConnectionState" || msg.MessageName == "PnPRemove")
            {
                if (msg.Data == "False") m_USBconnected = false;
                else if (msg.Data == "True") m_USBconnected = true;
            }
            if (msg.MessageName == "WiFiIsConnected" || msg.MessageName == "WiFiConnected")
            {
                if (msg.Data == "False") m_WiFiconnected = false;
                if (msg.Data == "True") m_WiFiconnected = true;
            }
        }

        /// <summary>
        /// close TCP/IP connection
        /// </summary>
        /// <returns></returns>
        public bool CloseTCPIPConnection()
        {
            // The timers only exist while a client exists. With no connection this does nothing,
            // and it always returns true. A request still marked as pending ends with the
            // connection, so the next one is not refused as busy.
            if (m_tCPClient != null)
            {
                ResetWaitFor();
                m_tmrTCPIP.Enabled = false;
                m_tmrTCPIP = null;

                m_tmrTimeout.Enabled = false;
                m_tmrTimeout = null;

                // m_netStream keeps its reference after this, but both the poll tick and
                // SendMessage check m_tCPClient first.
                m_tCPClient.Close();
                m_tCPClient = null;
            }
            return true;
        }

        private void RaiseMessage(ZalterixMessage msg)
        {
            // ReceivedAnswer polls m_lastMessage. Every message reaches MessageEvent, and only one
            // matching the pending type and name, compared case-insensitively, becomes the last
            // message and the reply data, so a later message in the same read can't replace it.
            if (m_waitForType.ToUpper() == msg.MessageType.ToUpper() && m_waitForName.ToUpper() == msg.MessageName.ToUpper())
            {
                m_lastMessage = msg;
                m_waitForData = msg.Data;
                RaiseMessageEvent(new ZalterixMessageEventArgs(msg));
            }
            else
            {
                RaiseMessageEvent(new ZalterixMessageEventArgs(msg));
            }
        }

        private void RaiseMessageEvent(ZalterixMessageEventArgs ea)
        {
            // Handlers run synchronously inside the poll tick, so the remaining messages of that
            // read wait until each handler returns.
            if (MessageEvent != null) MessageEvent(this, ea);
        }

        public void SendMessage(string type, string name, string data)
        {
            // The message is dropped without notice when no connected client exists.
            if (m_tCPClient == null) return;
            if (!m_tCPClient.Connected) return;

            // Pauses the calling thread 100 ms before every write; called from the UI thread, this
            // also blocks the UI for that time.
            System.Threading.Thread.Sleep(100);

            ZalterixMessage tm = new ZalterixMessage(type, name, data);
            ZalterixEncoder encoder = new ZalterixEncoder();
            Byte[] bytes = encoder.encode(tm);
            // A write on a broken socket throws an IOException to the caller; nothing here catches
            // it.
            m_netStream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// writes GetProperty, SetProperty, GetValues and Disconnect message to event log.
        /// </summary>
        /// <param name="messageType"></param>
        /// <param name="messageName"></param>
        private void writeEventLogEntry(string messageType, string messageName, string retStr)
        {
            // Uses a layout like the wire format, with a SEND header first and the given text as
            // data; the shown code calls it only for busy refusals.
            string LogMessage = "TDServiceConnection SEND:" + System.Environment.NewLine;
            LogMessage = LogMessage + "DATA: BEGIN_MESSAGE" + System.Environment.NewLine;
            LogMessage = LogMessage + "Type: " + messageType + System.Environment.NewLine;
            LogMessage = LogMessage + "Name: " + messageName + System.Environment.NewLine;
            LogMessage = LogMessage + "BEGIN_DATA" + System.Environment.NewLine;
            LogMessage = LogMessage + retStr + System.Environment.NewLine;
            LogMessage = LogMessage + "END_DATA" + System.Environment.NewLine;
            LogMessage += "END_MESSAGE";
            m_eventLog.WriteEntry(LogMessage);
        }

        public string GetProperty(string name)
        {
            // If a request is still pending, nothing is sent and a busy error is logged and
            // returned. The pending request goes on waiting for its own reply.
            if (m_waitForType != "")
            {
                string retStr = "Error: 0x00001002" + Environment.NewLine + "Description: TCP/IP connection busy.";
                writeEventLogEntry("GetProperty", name, retStr);
                return retStr;
            }
            WaitInitMessage();
            Debug.WriteLine("GetProperty: " + name);
            return WaitForMessage("GetProperty", name, "");
        }

        public string SetProperty(string name, string data)
        {
            if (m_waitForType != "")
            {
                string retStr = "Error: 0x00001002" + Environment.NewLine + "Description: TCP/IP connection busy.";
                writeEventLogEntry("SetProperty", name, retStr);
                return retStr;
            }
            // The busy check above ensures nothing is pending, so WaitInitMessage returns at once
            // here.
            WaitInitMessage();
            Debug.WriteLine("SetProperty: " + name + "  Value: " + data);
            return WaitForMessage("SetProperty", name, data);
        }

        public string GetValues(string valueName)
        {
            if (m_waitForType != "")
            {
                string retStr = "Error: 0x00001002" + Environment.NewLine + "Description: TCP/IP connection busy.";
                writeEventLogEntry("GetValues", valueName, retStr);
                return retStr;
            }
            WaitInitMessage();
            Debug.WriteLine("GetValues: " + valueName);
            return WaitForMessage("GetValues", valueName, "");
        }

        public string Connect(string name)
        {
            // Both flags are cleared, so Connected stays false until the service reports the state
            // again.
            m_USBconnected = false;
            m_WiFiconnected = false;
            // Connect has no busy check, so it waits for a pending request to finish or time out
            // instead of refusing.
            WaitInitMessage();
            Debug.WriteLine("Connect: " + name);
            // InitWaitFor waits for this reply only if the name contains TKRegister or TKSpectro;
            // otherwise the call returns without waiting.
            return WaitForMessage("Connect", "Connect", name);
        }

        public string Disconnect()
        {
            if (m_waitForType != "")
            {
                string retStr = "Error: 0x00001002" + Environment.NewLine + "Description: TCP/IP connection busy.";
                writeEventLogEntry("DisConnect", "Disconnect", retStr);
                return retStr;
            }
            WaitInitMessage();
            Debug.WriteLine("Disconnect");
            // Its type contains CONNECT and its data is empty, so InitWaitFor does not wait for a
            // reply.
            return WaitForMessage("Disconnect", "Disconnect", "");
        }

        public string Init(string name)
        {
            // Like Connect, Init has no busy check and queues behind any pending request.
            WaitInitMessage();
            Debug.WriteLine("Init: " + name);
            // The type does not contain CONNECT, so InitWaitFor always sets up a wait for Init.
            return WaitForMessage("Init", "Init", name);
        }

        /// <summary>
        /// wait for answer on a sent message
        /// </summary>
        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <param name="data"></param>
        /// <returns>
        /// Incoming message answer
        /// </returns>
        private string WaitForMessage(string type, string name, string data)
        {
            if (m_tCPClient == null)
            {
                // Error texts have the form "Error: code" with a "Description:" line after it, so
                // callers can tell them from reply data only by their text: 0x00001001 means no
                // connection, 0x00001002 busy and 0x00001101 timeout.
                return "Error: 0x00001001" + System.Environment.NewLine + "Description: TCP/IP connection not established.";
            }
            Debug.WriteLine("Wait for message: Type: " + type + "  Name: " + name + "  Data: " + data);
            if (m_tCPClient.Connected)
            {
                // Clears the last reply and starts the timeout before the message goes out.
                InitWaitFor(type, name, data);
                SendMessage(type, name, data);

                // DoEvents pumps the UI message loop, so the poll tick runs here and RaiseMessage
                // can store the reply that ReceivedAnswer looks for; the timeout tick ends the
                // loop the same way.
                while (!m_timeout && !ReceivedAnswer(type, name))
                {
                    System.Windows.Forms.Application.DoEvents();
                }
                if (m_timeout)
                {
                    // Clearing the pending state keeps the next request from being refused as
                    // busy.
                    ResetWaitFor();
                    return "Error: 0x00001101" + System.Environment.NewLine + "Description: Time out. Device is not responding.";
                }
                else
                {
                    ResetWaitFor();
                    // A MessageEvent handler may have closed the connection during the wait.
                    if (m_tCPClient == null) return "Error: 0x00001001" + System.Environment.NewLine + "Description: TCP/IP connection not established.";
                    Debug.WriteLine("Received Message Type: " + type + "  Name: " + name + "  Data: " + m_waitForData);
                    return m_waitForData;
                }
            }
            else return "Error: 0x00001001" + Environment.NewLine + "Description: TCP/IP connection not established.";
        }

        /// <summary>
        /// wait until ready to send message
        /// </summary>
        private void WaitInitMessage()
        {
            // start is taken once, so every debug line shows when the wait began.
            DateTime start = DateTime.Now;
            // Ends when the pending request's own WaitForMessage resets the state, or when the
            // timeout flag is raised.
            while (!m_timeout && m_waitForType != "")
            {
                Debug.WriteLine(start.ToLongTimeString() + "- Wait for Type: " + m_waitForType);
                // Bad style: Sometimes a received message is triggered by a then not responding code line...
                System.Windows.Forms.Application.DoEvents(); 
            }
        }

        /// <summary>
        /// checks message queue for sent message
        /// </summary>
        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <returns>
        /// Received answer.
        /// </returns>
        private bool ReceivedAnswer(string type, string name)
        {
            // A disabled timeout timer means no wait is active, so the request counts as answered,
            // and so does a connection closed during the wait.
            if (m_tmrTimeout == null || !m_tmrTimeout.Enabled) return true;
            // A request named ServiceLocale counts as answered at once, without a reply.
            if (name == "ServiceLocale") return true; 
            if (m_lastMessage == null) return false;
            // The comparison ignores case, so a reply typed getproperty answers a GetProperty
            // request.
            if (m_lastMessage.MessageType.ToUpper() == type.ToUpper() &&
                 m_lastMessage.MessageName.ToUpper() == name.ToUpper())
            {
                return true;
            }
            return false;
        }

        private void InitWaitFor(string type, string name, string data)
        {
            // A request whose type contains CONNECT in any case, such as Connect or Disconnect,
            // skips the wait unless its data names TKRegister or TKSpectro. For example, Connect
            // with data TKSpectro1 waits, and Connect with data Foo does not.
            if (!data.Contains("TKRegister") && !data.Contains("TKSpectro") && type.ToUpperInvariant().Contains("CONNECT"))
            {
                Debug.WriteLine("+++ Not waiting for: " + type + " " + name);
                m_tmrTimeout.Enabled = false;
            }
            else
            {
                Debug.WriteLine("+++ Waiting for: " + type + " " + name);
                // Clearing the last reply keeps an answer to an earlier request from satisfying
                // this one.
                m_lastMessage = null;
                m_waitForType = type;
                m_waitForName = name;
                m_timeout = false;
                // Disabling and re-enabling restarts the countdown, so the full interval counts
                // from this request.
                m_tmrTimeout.Enabled = false;
                m_tmrTimeout.Enabled = true;
            }
        }

        private void ResetWaitFor()
        {
            Debug.WriteLine("+++ Resetting wait for: " + m_waitForType + " " + m_waitForName);
            // The null check covers a connection closed by a MessageEvent handler during the wait.
            if (m_tmrTimeout != null) m_tmrTimeout.Enabled = false;
            m_timeout = false;

            // m_lastMessage and m_waitForData are kept, so WaitForMessage can still read the reply
            // after the reset.
            m_waitForType = "";
            m_waitForName = "";
        }


    }
}
