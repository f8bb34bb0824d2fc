/*
 * Unit tests of the Zalterix message encoder, decoder and framer, run with no service. Messages
 * are encoded and then decoded back from a byte array or a stream. They are also cut short, to
 * check that an incomplete message decodes to null. Finally they are mixed with non-message text
 * and multi-byte UTF-8 characters, to check how the framer splits tokens out of a string and out
 * of a stream.
 */
using System.IO;
using System.Text;
using Xunit;
using Zalterix.ZalterixDeviceService;

namespace Tests
{
    public class ProtocolTests
    {
        static byte[] Encode(string type, string name, string data)
        {
            return new ZalterixEncoder().encode(new ZalterixMessage(type, name, data));
        }

        [Fact]
        public void EncodeThenDecodeGivesTheMessageBack()
        {
            // Data containing a newline comes back unchanged, so a newline inside the data does
            // not end the message.
            ZalterixMessage message = (ZalterixMessage)new ZalterixDecoder().decode(Encode("SetProperty", "Illuminant", "D65\nD50"));
            Assert.Equal("SetProperty", message.MessageType);
            Assert.Equal("Illuminant", message.MessageName);
            Assert.Equal("D65\nD50", message.Data);

            // The stream overload of decode is used here, and empty data comes back as "", not
            // null.
            message = (ZalterixMessage)new ZalterixDecoder().decode(new MemoryStream(Encode("GetValues", "Lab", "")));
            Assert.Equal("", message.Data);
        }

        [Fact]
        public void IncompleteMessageDecodesToNull()
        {
            string text = Encoding.UTF8.GetString(Encode("GetValues", "Lab", "1 2 3"));
            // Cutting the text just before the END_DATA marker must give null rather than a
            // partial message or an exception.
            Assert.Null(new ZalterixDecoder().decode(Encoding.UTF8.GetBytes(text.Substring(0, text.IndexOf("END_DATA")))));
        }

        [Fact]
        public void FramerReturnsTheFirstMessageAndKeepsAPartialOne()
        {
            string first = Encoding.UTF8.GetString(Encode("Init", "Init", "Grün")).Trim();
            string second = Encoding.UTF8.GetString(Encode("Init", "Init", "B")).Trim();
            string partial = second.Substring(0, 30);
            // Text before the first message, including the multi-byte ü, must be skipped; the
            // second message is cut after 30 characters.
            string input = "Rauschen über " + first + "\n" + partial;

            Assert.Equal(first, new ZalterixFramer().nextToken(ref input));
            // The string overload removes the returned message from input and leaves the partial
            // tail in it.
            Assert.Equal(partial, input);
            // With only a partial message left, the result is "" and the input stays as it was.
            Assert.Equal("", new ZalterixFramer().nextToken(ref input));
            Assert.Equal(partial, input);

            // The stream overload returns the message bytes; after the last message it returns
            // null.
            MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes("ü" + first + second));
            Assert.Equal(first, Encoding.UTF8.GetString(new ZalterixFramer().nextToken(stream)));
            Assert.Equal(second, Encoding.UTF8.GetString(new ZalterixFramer().nextToken(stream)));
            Assert.Null(new ZalterixFramer().nextToken(stream));
        }
    }
}
