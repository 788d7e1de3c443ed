using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [ComVisible(true), Guid("CC28F89D-2572-4EA0-9CD9-1BF283493BB0")]
    public struct IPRORECT
    {
        /// <summary>
        /// Left edge.
        /// </summary>
        public int left;

        /// <summary>
        /// Top edge.
        /// </summary>
        public int top;

        /// <summary>
        /// Right edge, exclusive.
        /// </summary>
        public int right;

        /// <summary>
        /// Bottom edge, exclusive.
        /// </summary>
        public int bottom;
    }

    [ComVisible(true), Guid("7C0451BB-6EBC-44E1-9D1F-421E6ED589A3")]
    public struct IPROPOINT
    {
        /// <summary>
        /// Horizontal coordinate.
        /// </summary>
        public int x;

        /// <summary>
        /// Vertical coordinate.
        /// </summary>
        public int y;
    }

    [ComVisible(true), Guid("8473C3FE-1B03-499B-ACFF-F70B7B09F100")]
    public struct IPROSIZE
    {
        /// <summary>
        /// Width.
        /// </summary>
        public int cx;

        /// <summary>
        /// Height.
        /// </summary>
        public int cy;
    }

    [ComVisible(true), Guid("ED6B21A4-1456-42DC-8583-C59A759791E1")]
    public struct IPROFRAME
    {
        /// <summary>
        /// The frame's rectangle on the page.
        /// </summary>
        public IPRORECT Rect;
    }

    [ComVisible(true), Guid("33F76C53-C2F5-448E-8D1E-795B55B6750E")]
    public struct IPROCHARACTER
    {
        /// <summary>
        /// The character's code (UCS-2).
        /// </summary>
        public ushort Code;

        /// <summary>
        /// Left edge.
        /// </summary>
        public int Left;

        /// <summary>
        /// Top edge.
        /// </summary>
        public int Top;

        /// <summary>
        /// Width.
        /// </summary>
        public int Width;

        /// <summary>
        /// Height.
        /// </summary>
        public int Height;

        /// <summary>
        /// Confidence, 0 to 100.
        /// </summary>
        public int Confidence;
    }

    [ComVisible(true), Guid("261E63B3-4367-40C8-B97C-A38DDE905F02")]
    public struct PREPROCINFO
    {
        /// <summary>
        /// The rotation applied by preprocessing.
        /// </summary>
        public IMG_ROTATE Rotation;

        /// <summary>
        /// The skew that deskewing removed, in ten-thousandths of a degree.
        /// </summary>
        public int Slope;
    }

    [ComVisible(true), Guid("601CCE3C-FD28-4E47-A3E6-6B0D28F84166")]
    public struct RSDSUPPORTEDPAPER
    {
        /// <summary>
        /// The paper size.
        /// </summary>
        public RSDPP PaperSize;

        /// <summary>
        /// Width in 1/1000 inch.
        /// </summary>
        public int Width;

        /// <summary>
        /// Height in 1/1000 inch.
        /// </summary>
        public int Height;
    }

    [ComVisible(true), Guid("F39482D1-4320-4A45-8E8E-FEA06BFEFF7B")]
    public struct WFPARAMETER
    {
        /// <summary>
        /// The parameter's name.
        /// </summary>
        public string Name;

        /// <summary>
        /// The parameter's value.
        /// </summary>
        public object Value;
    }
}
