/*
 * Turns a whole stream or one framed packet into a decoded object.
 */
using System.IO;

namespace Zalterix.ZalterixDeviceService
{
    public interface IDecoder
    {
        object decode(Stream source);
        object decode(byte[] packet);
    }
}
