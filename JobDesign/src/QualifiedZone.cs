/*
 * Extends the base zone with a Source file path, which is written to and read from XML in place of
 * the plain Page element. The base Load and Store call the overridden LoadPage and StorePage at
 * the page position. Those overrides write and read a Source element with a nested SourcePage that
 * holds the page index.
 */
namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Reflection;
	using System.Security.Permissions;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.Xml.XPath;
	using System.Xml.Linq;
	using System.Linq;

	using IproPlus;
	using JobDesign;

	/// <summary>
	/// A QualifiedZone describes a geometric rectangle and associated properties.
	/// </summary>
	///
	public class QualifiedZone : Zone
	{
		
		/// <summary>
		/// The file path of the Source.
		/// </summary>
		///
		
		[Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
		public string Source
		{
			get;
			set;
		}

		/// <summary>
		/// Provides a constructor for the QualifiedZone class which inits the standard properties.
		/// </summary>
		///
		
		public QualifiedZone()
		{
			Coordinates = IMAGEINDEX.NONE_AFTER;
			Page = new Index();
		}

		/// <summary>
		/// Provides a deep copy function for everything except the actual OCR Documents.
		/// </summary>
		///
		/// <returns>A deep copy of the QualifiedZone.</returns>
		///
		
		public override object Clone()
		{
			QualifiedZone clone = new QualifiedZone();

			// Name and Source are copied only when non-empty, so an empty string in the original
			// becomes null in the clone.
			if (!String.IsNullOrEmpty(Name)) clone.Name = (string)Name.Clone();
		    clone.Rectangle = Rectangle;
			clone.Type = Type;
			clone.Method = Method;
			clone.Module = Module;
			if (null != Page) clone.Page = (Index)Page.Clone();

			if (!String.IsNullOrEmpty(Source)) clone.Source = (string)Source.Clone();
			clone.Coordinates = Coordinates;
			clone.Unit = Unit;
			return clone;
		}

		#region Private
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal override void LoadPage(XElement node)
		{
			// Source is optional. When it is absent, Source becomes null and Page resets to a
			// default Index. No Page element is read in that case.
			XAttribute attribute = ((System.Collections.IEnumerable)node.XPathEvaluate(".//Source/@value"))
				.Cast<XAttribute>().FirstOrDefault();
			if (null != attribute)
			{
				Source = attribute.Value;
				// attribute.Parent is the Source element, so SourcePage is looked for only inside
				// it, matching the nesting StorePage writes. A Source element without SourcePage
				// throws.
				attribute = ((System.Collections.IEnumerable)attribute.Parent
					.XPathEvaluate(".//SourcePage/@value"))
					.Cast<XAttribute>().FirstOrDefault();
				if (null == attribute) throw new Exception("Missing attribute: SourcePage/@value");
				Page = Index.Parse(attribute.Value);
			}
			else
			{
				Source = null;
				Page = new Index();
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal override XElement StorePage(ref int? inputfileindex)
		{
			XElement src = new XElement("Source");
			src.Add(new XAttribute("type", "string"));
			// When inputfileindex is non-null, the value comes from JobItem.ParameterInputFile and
			// Source is ignored. Otherwise %VAR% references in Source are expanded, so the stored
			// path is the expanded one, and a null or empty Source becomes an empty string.
			if (inputfileindex != null)
				src.Add(new XAttribute("value", JobItem.ParameterInputFile(ref inputfileindex)));
			else src.Add(new XAttribute("value", String.IsNullOrEmpty(Source) ? "" : Environment.ExpandEnvironmentVariables(Source)));
			XElement xpage = new XElement("SourcePage");
			xpage.Add(new XAttribute("type", "integer"));
			xpage.Add(new XAttribute("value", Page.ToString()));
			src.Add(xpage);
			return src;
		}

		#endregion
	}
}
