// The library's example: loads the image file named first on the command line, recognizes it,
// prints the recognized text and exports it with the plain-text converter to the file named second.
using System;
using System.Reflection;
using System.Text;
using Galtarix.OmniPageCSDK.IproPlus;

static class Program
{
	static int Main(string[] args)
	{
		if (args.Length != 2)
		{
			Console.Error.WriteLine("usage: Example.exe IMAGE OUTPUT");
			return 2;
		}
		using (var engine = new Engine())
		{
			engine.GetDocuments(out Documents documents);
			documents.Add(out Document document);
			document.LoadImage(args[0], -1, -1, out Page page);
			document.Recognize();

			page.Characters(Missing.Value, Missing.Value, out Characters characters);
			var text = new StringBuilder();
			int lineBottom = -1;
			foreach (Character c in characters)
			{
				// A character below the previous one starts a new line.
				if (lineBottom >= 0 && c.top >= lineBottom)
					text.AppendLine();
				text.Append((char) c.Code);
				lineBottom = c.top + c.Height;
			}
			Console.WriteLine(text);

			engine.GetConverters(out Converters converters);
			converters.GetItem("Text", out Converter converter);
			document.ConvertResults(args[1], converter);
		}
		return 0;
	}
}
