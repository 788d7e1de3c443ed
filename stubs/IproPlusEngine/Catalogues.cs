// The engine's stand-in: the plain catalogues of vertical dictionaries, barcode types, engine modules and workflow links.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Galtarix.OmniPageCSDK.IproPlus;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;

namespace IproPlusEngine
{
	/// <summary>
	/// A document's vertical (subject) dictionaries, found by index or name; Enabled is the
	/// document's Kernel.VerticalDictionaries flag word (bit i = dictionary i).
	/// </summary>
	public class VerticalDictionaries : ItemList<IVerticalDictionary>, IVerticalDictionaries
	{
		internal static readonly (LANGUAGES Language, string Name)[] Catalogue =
		{
			(LANGUAGES.LANG_ENG, "Legal (English)"), (LANGUAGES.LANG_ENG, "Medical (English)"), (LANGUAGES.LANG_ENG, "Finance (English)"),
			(LANGUAGES.LANG_GER, "Legal (German)"), (LANGUAGES.LANG_GER, "Medical (German)"),
			(LANGUAGES.LANG_FRE, "Legal (French)"), (LANGUAGES.LANG_FRE, "Medical (French)"),
		};

		internal readonly Document document;

		public VerticalDictionaries(Document document)
		{
			this.document = document;
			for (int i = 0; i < Catalogue.Length; i++)
				items.Add(new VerticalDictionary(this, i));
		}

		public IVerticalDictionary this[object Index] =>
			Index is string ? items.FirstOrDefault(d => d.Name == (string) Index) ?? throw new ArgumentException("There is no vertical dictionary named \"" + Index + "\".", nameof(Index))
			: items[Position(Index)];

		public IEngine Engine => document.engine;
		public IDocument Document => document;

		internal int Mask
		{
			get => (int) document.Settings.GetSettingValue("Kernel.VerticalDictionaries", -1);
			set => document.Settings.SetSettingValue("Kernel.VerticalDictionaries", -1, value);
		}

		public void EnableAll() => Mask = (1 << Catalogue.Length) - 1;
		public void DisableAll() => Mask = 0;
	}

	public class VerticalDictionary : IVerticalDictionary
	{
		readonly VerticalDictionaries owner;
		readonly int index;

		public VerticalDictionary(VerticalDictionaries owner, int index)
		{
			this.owner = owner;
			this.index = index;
		}

		public LANGUAGES Language => VerticalDictionaries.Catalogue[index].Language;
		public string Name => VerticalDictionaries.Catalogue[index].Name;
		public IEngine Engine => owner.Engine;
		public IDocument Document => owner.document;
		/// <summary>The dictionary's number in the catalogue, from 1.</summary>
		public int NameID => index + 1;

		public bool Enabled
		{
			get => (owner.Mask & 1 << index) != 0;
			set => owner.Mask = value ? owner.Mask | 1 << index : owner.Mask & ~(1 << index);
		}
	}

	/// <summary>
	/// A document's barcode types; Enabled is the document's Kernel.Barcodes flag word (bit = BAR_TYPE value).
	/// </summary>
	public class BarcodeTypes : ItemList<IBarcodeType>, IBarcodeTypes
	{
		internal static readonly Dictionary<BAR_TYPE, string> Names = new Dictionary<BAR_TYPE, string>
		{
			{ BAR_TYPE.BAR_CODE39, "Code 39" }, { BAR_TYPE.BAR_CODE93, "Code 93" }, { BAR_TYPE.BAR_CODE128, "Code 128" }, { BAR_TYPE.BAR_CODABAR, "Codabar" },
			{ BAR_TYPE.BAR_EAN8, "EAN-8" }, { BAR_TYPE.BAR_EAN13, "EAN-13" }, { BAR_TYPE.BAR_UPCA, "UPC-A" }, { BAR_TYPE.BAR_UPCE, "UPC-E" },
			{ BAR_TYPE.BAR_ITF, "Interleaved 2 of 5" }, { BAR_TYPE.BAR_PDF417, "PDF417" }, { BAR_TYPE.BAR_QRCODE, "QR Code" }, { BAR_TYPE.BAR_DATAMATRIX, "Data Matrix" },
		};

		internal readonly Document document;

		public BarcodeTypes(Document document)
		{
			this.document = document;
			foreach (BAR_TYPE t in Names.Keys)
				items.Add(new BarcodeType(this, t));
		}

		public IEngine Engine => document.engine;
		public IDocument Document => document;

		internal int Mask
		{
			get => (int) document.Settings.GetSettingValue("Kernel.Barcodes", -1);
			set => document.Settings.SetSettingValue("Kernel.Barcodes", -1, value);
		}

		public void EnableAll() => Mask = Names.Keys.Aggregate(0, (a, t) => a | 1 << (int) t);
		public void DisableAll() => Mask = 0;
	}

	public class BarcodeType : IBarcodeType
	{
		readonly BarcodeTypes owner;

		public BarcodeType(BarcodeTypes owner, BAR_TYPE id)
		{
			this.owner = owner;
			ID = id;
		}

		public BAR_TYPE ID { get; }
		public string Name => BarcodeTypes.Names[ID];
		public IEngine Engine => owner.Engine;
		public IDocument Document => owner.document;

		public bool Enabled
		{
			get => (owner.Mask & 1 << (int) ID) != 0;
			set => owner.Mask = value ? owner.Mask | 1 << (int) ID : owner.Mask & ~(1 << (int) ID);
		}
	}

	/// <summary>
	/// The engine's modules and their state, found when the list is made: recognition is the
	/// tesseract program, images are System.Drawing, dictionaries are the stand-in itself, and
	/// there is no barcode reader.
	/// </summary>
	public class ModuleInfos : ItemList<IModuleInfo>, IModuleInfos
	{
		readonly Engine engine;

		public ModuleInfos(Engine engine)
		{
			this.engine = engine;
			int ocr = TesseractProbe.Version;
			items.Add(new ModuleInfo(engine, KRECMODULES.KREC_OCR, ocr == 0 ? MODULESTATUS.MODULESTATUS_NOT_FOUND : ocr < 0 ? MODULESTATUS.MODULESTATUS_INIT_FAILED : MODULESTATUS.MODULESTATUS_OK, Math.Max(ocr, 0)));
			MODULESTATUS image = MODULESTATUS.MODULESTATUS_OK;
			try
			{
				using (new Bitmap(1, 1)) { }
			}
			catch (Exception)
			{
				image = MODULESTATUS.MODULESTATUS_INIT_FAILED;
			}
			items.Add(new ModuleInfo(engine, KRECMODULES.KREC_IMAGE, image, Encode(typeof(Bitmap).Assembly.GetName().Version)));
			items.Add(new ModuleInfo(engine, KRECMODULES.KREC_DICTIONARY, MODULESTATUS.MODULESTATUS_OK, Encode(GetType().Assembly.GetName().Version)));
			items.Add(new ModuleInfo(engine, KRECMODULES.KREC_BARCODE, MODULESTATUS.MODULESTATUS_NOT_FOUND, 0));
		}

		static int Encode(Version v) => v.Major * 10000 + v.Minor * 100 + Math.Max(v.Build, 0);

		public IEngine Engine => engine;
	}

	public class ModuleInfo : IModuleInfo
	{
		readonly Engine engine;

		public ModuleInfo(Engine engine, KRECMODULES id, MODULESTATUS initCode, int version)
		{
			this.engine = engine;
			ID = id;
			InitCode = initCode;
			Version = version;
		}

		public KRECMODULES ID { get; }
		public MODULESTATUS InitCode { get; }
		/// <summary>major·10000 + minor·100 + build.</summary>
		public int Version { get; }
		public IEngine Engine => engine;
	}

	/// <summary>
	/// The kinds of objects that a workflow passes between its steps; IID is the interface that
	/// carries them, Capa says whether they can come in (1) and go out (2).
	/// </summary>
	public class Links : ItemList<ILink>, ILinks
	{
		readonly Engine engine;

		public Links(Engine engine)
		{
			this.engine = engine;
			items.Add(new Link(engine, "Image file", typeof(IImageFile), 3, "Image files read or written by a step."));
			items.Add(new Link(engine, "Scanner", typeof(IScanner), 1, "Pages that come from a scanner."));
			items.Add(new Link(engine, "Document", typeof(IDocument), 3, "A document with its pages."));
			items.Add(new Link(engine, "Page", typeof(IPage), 3, "A single page of a document."));
			items.Add(new Link(engine, "Image", typeof(IImage), 3, "A page image in memory."));
			items.Add(new Link(engine, "Converter", typeof(IConverter), 2, "Recognized text exported in a converter's format."));
		}

		public IEngine Engine => engine;
	}

	public class Link : ILink
	{
		readonly Engine engine;

		public Link(Engine engine, string name, Type carrier, int capa, string description)
		{
			this.engine = engine;
			Name = name;
			IID = carrier.GUID.ToString("B").ToUpperInvariant();
			Capa = capa;
			Description = description;
		}

		public string Name { get; }
		public string IID { get; }
		public int Capa { get; }
		public string Description { get; }
		public IEngine Engine => engine;

		/// <summary>A PNG icon (32 or 16 pixels): the link's initial on a colour that tells its Capa.</summary>
		public IStream Image(bool Large)
		{
			int size = Large ? 32 : 16;
			var png = new MemoryStream();
			using (var b = new Bitmap(size, size))
			using (Graphics g = Graphics.FromImage(b))
			using (var font = new Font(FontFamily.GenericSansSerif, size * 0.55f, FontStyle.Bold, GraphicsUnit.Pixel))
			{
				g.Clear(Capa == 1 ? Color.SteelBlue : Capa == 2 ? Color.DarkOrange : Color.SeaGreen);
				var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
				g.DrawString(Name.Substring(0, 1), font, Brushes.White, new RectangleF(0, 0, size, size), format);
				b.Save(png, ImageFormat.Png);
			}
			png.Position = 0;
			return new ComStream(png);
		}
	}

	/// <summary>
	/// An IStream over a .NET stream.
	/// </summary>
	public class ComStream : IStream
	{
		readonly Stream stream;

		public ComStream(Stream stream)
		{
			this.stream = stream;
		}

		public void Read(byte[] pv, int cb, IntPtr pcbRead)
		{
			int n = stream.Read(pv, 0, cb);
			if (pcbRead != IntPtr.Zero)
				Marshal.WriteInt32(pcbRead, n);
		}

		public void Write(byte[] pv, int cb, IntPtr pcbWritten)
		{
			stream.Write(pv, 0, cb);
			if (pcbWritten != IntPtr.Zero)
				Marshal.WriteInt32(pcbWritten, cb);
		}

		public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
		{
			long p = stream.Seek(dlibMove, (SeekOrigin) dwOrigin);
			if (plibNewPosition != IntPtr.Zero)
				Marshal.WriteInt64(plibNewPosition, p);
		}

		public void SetSize(long libNewSize) => stream.SetLength(libNewSize);

		public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten)
		{
			var buffer = new byte[Math.Max(0, Math.Min(cb, stream.Length - stream.Position))];
			int n = stream.Read(buffer, 0, buffer.Length);
			pstm.Write(buffer, n, IntPtr.Zero);
			if (pcbRead != IntPtr.Zero)
				Marshal.WriteInt64(pcbRead, n);
			if (pcbWritten != IntPtr.Zero)
				Marshal.WriteInt64(pcbWritten, n);
		}

		public void Commit(int grfCommitFlags) => stream.Flush();
		public void Revert() { }
		public void LockRegion(long libOffset, long cb, int dwLockType) { }
		public void UnlockRegion(long libOffset, long cb, int dwLockType) { }
		/// <summary>
		/// Stat ignores grfStatFlag and fills only the type (2, a stream) and the size, whereas the
		/// COM IStream::Stat also reports the name (unless STATFLAG_NONAME is given), times and
		/// access mode.
		/// </summary>
		public void Stat(out STATSTG pstatstg, int grfStatFlag) => pstatstg = new STATSTG { type = 2, cbSize = stream.Length };

		/// <summary>
		/// The clone here is a separate copy of the bytes, so writes to one stream are not seen in
		/// the other, unlike the COM IStream::Clone, whose clone shares the same bytes and keeps
		/// only its own seek pointer.
		/// </summary>
		public void Clone(out IStream ppstm)
		{
			var copy = new MemoryStream();
			long at = stream.Position;
			stream.Position = 0;
			stream.CopyTo(copy);
			stream.Position = copy.Position = at;
			ppstm = new ComStream(copy);
		}
	}
}
