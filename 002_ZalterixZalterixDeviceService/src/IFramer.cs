/*
 * Splits the next complete message off a stream or a string.
 */
using System.IO;


namespace Zalterix.ZalterixDeviceService
{
    public interface IFramer
    {
        byte[] nextToken(Stream input);
        string nextToken(ref string input);
    }
}
