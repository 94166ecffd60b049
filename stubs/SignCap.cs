// A plain stand-in for signotec's SIGNCAPLib pad control; no pad is driven. AttachedPadType is the type
// of the pad that is plugged in, and Drawing the bytes of the image that the signer draws on it,
// or null when the signer cancels.
using System;
using System.Runtime.InteropServices;

namespace SIGNCAPLib
{
    public interface PadSignotecSignatureDevice
    {
        object Image { get; }

        void SetPadType(short padType);

        void Capture();

        void SaveSignatureEx(string fileName, int format, int width, int height);
    }

    public class PadSignotecSignatureDeviceClass : PadSignotecSignatureDevice
    {
        public static short AttachedPadType;
        public static byte[] Drawing;

        short padType;
        byte[] captured;

        public object Image { get; private set; }

        public void SetPadType(short padType)
        {
            this.padType = padType;
        }

        public void Capture()
        {
            if (padType != AttachedPadType)
            {
                throw new COMException("No pad of type " + padType + " is attached.", -94);
            }
            if (Drawing == null)
            {
                throw new COMException("Cancelled.", -1);
            }
            captured = Drawing;
        }

        public void SaveSignatureEx(string fileName, int format, int width, int height)
        {
            if (fileName == "")
            {
                Image = Convert.ToBase64String(captured);
            }
        }
    }
}
