using System;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

namespace Zalterix.ZalterixDeviceService
{
    public class ZalterixDecoder : IDecoder
    {
        public object decode(Stream source)
        {
            byte[] buffer = new byte[source.Length];
            source.Read(buffer, 0, (int)source.Length);
            return decode(buffer);
        }

        /// <summary>
        /// Returns a ZalterixMessage only when TYPE, NAME and a BEGIN_DATA to END_DATA block are
        /// all found, otherwise null. Because ".*" stops at a line break, type and name each take
        /// the rest of one line.
        /// </summary>
        public object decode(byte[] packet)
        {
            string msg = Encoding.UTF8.GetString(packet);
            Regex typeRegex = new Regex("TYPE: .*");
            Regex nameRegex = new Regex("NAME: .*");
            // Singleline lets the lazy match span line breaks and stop at the first END_DATA.
            Regex dataRegex = new Regex("BEGIN_DATA.*?END_DATA", RegexOptions.Singleline);
            Match typeMatch = typeRegex.Match(msg);
            Match nameMatch = nameRegex.Match(msg);
            Match dataMatch = dataRegex.Match(msg);

            if (typeMatch.Success && nameMatch.Success && dataMatch.Success)
            {
                ZalterixMessage tm = new ZalterixMessage();
                tm.MessageType = typeMatch.Value.Replace("TYPE:", "").Trim();
                tm.MessageName = nameMatch.Value.Replace("NAME:", "").Trim();
                tm.Data = dataMatch.Value.Replace("BEGIN_DATA", "").Replace("END_DATA", "").Trim();
                return tm;
            }
            else return null;
        }



    }
}
