// The engine's stand-in: the description of an image (size, resolution, bit depth).
using System.Runtime.InteropServices;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// Plain image data; the library's <c>new ImageInfo()</c> creates it by this CLSID.
	/// BytesPerLine is the length of a row padded to 4 bytes, as a Windows bitmap lays it out.
	/// </summary>
	[ComVisible(true)]
	[Guid("1716BF98-D89E-45B4-9AF6-53E0CCD35141")]
	[ClassInterface(ClassInterfaceType.None)]
	public class ImageInfo : IImageInfo
	{
		public ImageInfo()
		{
		}

		internal ImageInfo(int width, int height, int dpiX, int dpiY, int bitsPerPixel)
		{
			Width = width;
			Height = height;
			DPIX = dpiX;
			DPIY = dpiY;
			BitsPerPixel = bitsPerPixel;
		}

		internal static ImageInfo Of(Raster r) => new ImageInfo(r.W, r.H, (int) System.Math.Round(r.DpiX), (int) System.Math.Round(r.DpiY), r.Bpp);

		public int Width { get; set; }
		public int Height { get; set; }
		public int DPIX { get; set; }
		public int DPIY { get; set; }
		public int BitsPerPixel { get; set; }
		public int BytesPerLine => Stride(Width, BitsPerPixel);

		internal static int Stride(int width, int bitsPerPixel) => (width * bitsPerPixel + 31) / 32 * 4;
	}
}
