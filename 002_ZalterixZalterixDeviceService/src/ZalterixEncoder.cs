/*
 * Writes a ZalterixMessage as UTF-8 text, one line each for BEGIN_MESSAGE, TYPE, NAME, BEGIN_DATA,
 * the trimmed data, END_DATA and END_MESSAGE; any other object gives null.
 */
using System;
using System.Text;

namespace Zalterix.ZalterixDeviceService
{
    public class ZalterixEncoder : IEncoder
    {
        public Byte[] encode(Object o)
        {
            if (o is ZalterixMessage)
            {
                ZalterixMessage tm = o as ZalterixMessage;
                string msg = "BEGIN_MESSAGE" + System.Environment.NewLine;
                msg = msg + "TYPE: " + tm.MessageType + System.Environment.NewLine;
                msg = msg + "NAME: " + tm.MessageName + System.Environment.NewLine;
                msg = msg + "BEGIN_DATA" + System.Environment.NewLine;
                // Data must not be null, because its Length is read; empty data leaves no line
                // between the data markers.
                if (tm.Data.Length > 0)
                {
                    msg = msg + tm.Data.Trim() + System.Environment.NewLine;
                }
                msg = msg + "END_DATA" + System.Environment.NewLine;
                msg = msg + "END_MESSAGE" + System.Environment.NewLine;
                return Encoding.UTF8.GetBytes(msg);
            }
            else return null;
        }
    }
}
