/*
 * Cuts complete BEGIN_MESSAGE to END_MESSAGE blocks out of a byte stream or a string. The string
 * form turns its input into UTF-8 bytes and has the stream form find the first block from the
 * current position. It then keeps only the text after that block as the remaining input.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

namespace Zalterix.ZalterixDeviceService
{
    public class ZalterixFramer : IFramer
    {
        public byte[] nextToken(Stream input)
        {
            return nextTokenDelimiter(input);
        }

        /// <summary>
        /// Removes the returned message and any text before it from input. The rest loses its
        /// leading white space either way.
        /// </summary>
        public string nextToken(ref string input)
        {
            byte[] inputBytes = Encoding.UTF8.GetBytes(input);
            MemoryStream ms = new MemoryStream(inputBytes);
            byte[] returnBytes = nextTokenDelimiter(ms);
            input = Encoding.UTF8.GetString(inputBytes, (int)ms.Position, inputBytes.Length - (int)ms.Position).TrimStart();
            if (returnBytes == null) return "";
            return Encoding.UTF8.GetString(returnBytes);
        }

        public static byte[] nextTokenDelimiter(Stream input)
        {
            int data;
            // The lazy match with Singleline spans lines and stops at the first END_MESSAGE.
            string msgPattern = "BEGIN_MESSAGE.*?END_MESSAGE";

            if ((data = input.ReadByte()) == -1)
                return null;

            // Steps back over the byte read to test for the end, so the search starts at it.
            if (input.Position > 0)
                input.Position = input.Position - 1;
            long start = input.Position;

            Regex msgRegex = new Regex(msgPattern, RegexOptions.Singleline);
            byte[] readMsgBytes = new byte[input.Length];
            input.Read(readMsgBytes, 0, (int)input.Length);
            string readMsg = Encoding.UTF8.GetString(readMsgBytes);
            Match msgMatch = msgRegex.Match(readMsg);

            if (msgMatch.Success)
            {
                // Match index and length count characters, and GetByteCount turns them into byte
                // offsets; for example, é and a space before the match give an index of 3.
                int messageIndex = Encoding.UTF8.GetByteCount(readMsg.Substring(0, msgMatch.Index));
                int messageSize = Encoding.UTF8.GetByteCount(msgMatch.Value);
                byte[] returnMsgBytes = new byte[messageSize];
                Array.Copy(readMsgBytes, messageIndex, returnMsgBytes, 0, messageSize);
                input.Position = start + messageIndex + messageSize;
                return returnMsgBytes;
            }
            else
            {
                // With no complete block the position returns to 0, so the string form keeps all
                // of its input.
                input.Position = 0;
                return null;
            }
        }
    }
}
