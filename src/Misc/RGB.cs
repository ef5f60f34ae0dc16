/*
 * Holds a colour as three bytes, with named constants for sixteen basic colours, and converts
 * explicitly to and from System.Drawing.Color. The default value of the struct, as produced by new
 * RGB(), is black. The fields are only set in the constructor.
 */
namespace Jallevex.QQ.QQCore.Misc
{
    using System.Runtime;
    using System.Runtime.CompilerServices;

    public struct RGB
    {
        private byte r;
        private byte g;
        private byte b;
        public static readonly RGB Black = new RGB(0, 0, 0);
        public static readonly RGB Maroon = new RGB(0x80, 0, 0);
        public static readonly RGB Green = new RGB(0, 0x80, 0);
        public static readonly RGB Olive = new RGB(0x80, 0x80, 0);
        public static readonly RGB Navy = new RGB(0, 0, 0x80);
        public static readonly RGB Purple = new RGB(0x80, 0, 0x80);
        public static readonly RGB Teal = new RGB(0, 0x80, 0x80);
        public static readonly RGB Gray = new RGB(0x80, 0x80, 0x80);
        public static readonly RGB Silver = new RGB(0xc0, 0xc0, 0xc0);
        public static readonly RGB Red = new RGB(0xff, 0, 0);
        public static readonly RGB Lime = new RGB(0, 0xff, 0);
        public static readonly RGB Yellow = new RGB(0xff, 0xff, 0);
        public static readonly RGB Blue = new RGB(0, 0, 0xff);
        public static readonly RGB Fuchsia = new RGB(0xff, 0, 0xff);
        public static readonly RGB Aqua = new RGB(0, 0xff, 0xff);
        public static readonly RGB White = new RGB(0xff, 0xff, 0xff);

        /// <summary>
        /// Color.FromArgb with three arguments gives a fully opaque colour, alpha 255.
        /// </summary>
        public static explicit operator System.Drawing.Color(RGB value)
        {
            return System.Drawing.Color.FromArgb(value.R, value.G, value.B);
        }

        /// <summary>
        /// Alpha is dropped, so a half-transparent Color converted here and back comes out opaque.
        /// </summary>
        public static explicit operator RGB(System.Drawing.Color value)
        {
            return new RGB(value.R, value.G, value.B);
        }

        public byte R => this.r;

        public byte G => this.g;

        public byte B => this.b;

        public RGB(byte red, byte green, byte blue)
        {
            this.r = red;
            this.g = green;
            this.b = blue;
        }

        /// <summary>
        /// Prints decimal components, for example Maroon gives [red:128, green:0, blue:0].
        /// </summary>
        public override string ToString()
        {
            return string.Format("[red:{0}, green:{1}, blue:{2}]", this.r, this.g, this.b);
        }
    }
}
