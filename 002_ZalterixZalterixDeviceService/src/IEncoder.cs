/*
 * Turns an object into the bytes sent for it on the wire.
 */
using System;

namespace Zalterix.ZalterixDeviceService
{
    public interface IEncoder
    {
        byte[] encode(Object o);
    }
}
