/*
 * Holds a colour as red, green and blue bytes, each 0 to 255, together with a ColorMode value, all
 * stored as given.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public struct Color
    {
        public Color(byte red, byte green, byte blue, ColorMode colorMode)
        {
            Red = red;
            Green = green;
            Blue = blue;
            
            ColorMode = colorMode;
        }

        public byte Red { get;  }
        
        public byte Green { get; }
        
        public byte Blue { get; }

        public ColorMode ColorMode { get; }
    }
}
