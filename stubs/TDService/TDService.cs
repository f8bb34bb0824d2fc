// Stand-in for the Zalterix device service: no device behind it. It registers the service's
// event sources, then answers each request over TCP from a table of values.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Zalterix.ZalterixDeviceService;

namespace TDServiceStub
{
    class TDService
    {
        static readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        static void Main(string[] args)
        {
            int port = 20102;
            foreach (string arg in args)
            {
                int eq = arg.IndexOf('=');
                if (eq > 0) Values[arg.Substring(0, eq)] = arg.Substring(eq + 1);
                else port = int.Parse(arg);
            }

            if (!EventLog.SourceExists("TDServiceLog")) EventLog.CreateEventSource("TDServiceLog", "TDServiceLog");
            if (!EventLog.SourceExists("TDService")) EventLog.CreateEventSource("TDService", "Application");

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("TDService listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                ZalterixFramer framer = new ZalterixFramer();
                string buffer = "";
                byte[] chunk = new byte[4096];
                char[] chars = new char[Encoding.UTF8.GetMaxCharCount(chunk.Length)];
                Decoder utf8 = Encoding.UTF8.GetDecoder();
                int count;
                while ((count = stream.Read(chunk, 0, chunk.Length)) > 0)
                {
                    buffer += new string(chars, 0, utf8.GetChars(chunk, 0, count, chars, 0));
                    string token;
                    while ((token = framer.nextToken(ref buffer)).Length > 0)
                    {
                        ZalterixMessage request = (ZalterixMessage)new ZalterixDecoder().decode(Encoding.UTF8.GetBytes(token));
                        if (request != null) Answer(stream, request);
                    }
                }
            }
        }

        static void Answer(NetworkStream stream, ZalterixMessage request)
        {
            string data = request.Data;
            switch (request.MessageType)
            {
                case "Connect":
                    Send(stream, new ZalterixMessage("Event", "ConnectionState", "True"));
                    break;
                case "Disconnect":
                    Send(stream, new ZalterixMessage("Event", "ConnectionState", "False"));
                    break;
                case "SetProperty":
                    lock (Values) Values[request.MessageName] = data;
                    break;
                case "GetProperty":
                case "GetValues":
                    lock (Values) if (!Values.TryGetValue(request.MessageName, out data)) data = "";
                    break;
            }
            Send(stream, new ZalterixMessage(request.MessageType, request.MessageName, data));
        }

        static void Send(NetworkStream stream, ZalterixMessage message)
        {
            byte[] bytes = new ZalterixEncoder().encode(message);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
