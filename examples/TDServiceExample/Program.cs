/*
 * A command-line demo of the device-service client. It opens a TCP connection to the service,
 * using the host and port from the arguments or else localhost:20102, and prints each message
 * raised through MessageEvent. It then runs one round of connect, set property, get property, read
 * values and disconnect, printing each returned string, and closes the connection.
 */
using System;
using System.Windows.Forms;
using Zalterix.ZalterixDeviceService;

namespace TDServiceExample
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string host = args.Length > 0 ? args[0] : "localhost";
            // A second argument that is not a number makes int.Parse throw here, before any
            // connection is tried.
            int port = args.Length > 1 ? int.Parse(args[1]) : 20102;

            TDServiceConnection connection = new TDServiceConnection();
            connection.MessageEvent += (sender, ea) => Console.WriteLine(
                "MessageEvent: " + ea.Message.MessageType + " " + ea.Message.MessageName + " = " + ea.Message.Data);

            if (!connection.OpenTCPIPConnection(host, port))
            {
                Console.WriteLine("No connection to " + host + ":" + port);
                return;
            }

            // Each call prints the string the connection returns; the tests show that failures
            // also come back as text starting "Error: 0x", not as exceptions.
            Console.WriteLine("Connect: " + connection.Connect("TKSpectro"));
            Console.WriteLine("Connected: " + connection.Connected);
            Console.WriteLine("SetProperty Illuminant: " + connection.SetProperty("Illuminant", "D65"));
            Console.WriteLine("GetProperty Illuminant: " + connection.GetProperty("Illuminant"));
            Console.WriteLine("GetValues Lab: " + connection.GetValues("Lab"));
            Console.WriteLine("Disconnect: " + connection.Disconnect());

            // Disconnect does not wait, so the service's last messages are pumped in before closing.
            DateTime end = DateTime.Now.AddSeconds(1);
            while (DateTime.Now < end) Application.DoEvents();
            // Read after the pump, so the printed state includes messages the service sent after
            // Disconnect returned.
            Console.WriteLine("Connected: " + connection.Connected);
            connection.CloseTCPIPConnection();
        }
    }
}
