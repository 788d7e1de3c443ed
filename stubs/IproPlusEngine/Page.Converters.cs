// The engine's stand-in: a page's export through a converter and its direct text output.
using System;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public partial class Page
	{
		/// <summary>A null converter means plain text.</summary>
		public void ConvertResults(string FileName, IConverter Converter)
		{
			((Converters) engine.Converters).OrDefault(Converter).Export(FileName, new[] { this });
		}

		/// <summary>
		/// Recognizes the page if it is not yet, then writes it with a converter of the format at
		/// its default settings (formatted text keeps the layout). PDF and binary formats are not
		/// written by the stand-in.
		/// </summary>
		public void ConvertToDirectTXT(string FileName, DTXTOUTPUTFORMATS Format)
		{
			string format;
			CONV_FORMATLEVEL level = CONV_FORMATLEVEL.CONV_FORMATLEVEL_LINES;
			switch (Format)
			{
				case DTXTOUTPUTFORMATS.DTXT_TXTS: format = "Text"; break;
				case DTXTOUTPUTFORMATS.DTXT_TXTCSV: format = "CSV"; break;
				case DTXTOUTPUTFORMATS.DTXT_TXTF: format = "Text"; level = CONV_FORMATLEVEL.CONV_FORMATLEVEL_LAYOUT; break;
				case DTXTOUTPUTFORMATS.DTXT_XMLCOORD: format = "XML"; break;
				case DTXTOUTPUTFORMATS.DTXT_ALTO: format = "ALTO"; break;
				case DTXTOUTPUTFORMATS.DTXT_HOCR: format = "hOCR"; break;
				default: throw new NotSupportedException("The stand-in writes no " + Format + " output.");
			}
			if (words == null)
				Recognize();
			new Converter(engine, format, format) { FormattingLevel = level }.Export(FileName, new[] { this });
		}
	}
}
