namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
	using System;
	using System.ComponentModel;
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
	/// A QualifiedNamedZone describes a geometric rectangle with a name and associated properties.
	/// </summary>
	///
	public class QualifiedNamedZone : NamedZone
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
		/// Provides a constructor for the QualifiedNamedZone class which inits the standard properties.
		/// </summary>
		///
		
		public QualifiedNamedZone()
		{
			Coordinates = IMAGEINDEX.NONE_AFTER;
			Page = new Index();
		}

		/// <summary>
		/// Provides a deep copy function for everything except the actual OCR Documents.
		/// </summary>
		///
		/// <returns>A deep copy of the QualifiedNamedZone.</returns>
		///
		
		public override object Clone()
		{
			QualifiedNamedZone clone = new QualifiedNamedZone();

			if (!String.IsNullOrEmpty(Name)) clone.Name = (string)Name.Clone();
			if (null != Page) clone.Page = (Index)Page.Clone();
			clone.Coordinates = Coordinates;
			clone.Unit = Unit;
			if (!String.IsNullOrEmpty(Source)) clone.Source = (string)Source.Clone();
			return clone;
		}

		#region Private
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal override void LoadPage(XElement node)
		{
			// The page number is read from a Source element instead of Page, because StorePage
			// nests SourcePage inside Source.
			XAttribute attribute = ((System.Collections.IEnumerable)node.XPathEvaluate(".//Source/@value"))
				.Cast<XAttribute>().FirstOrDefault();
			if (null != attribute)
			{
				Source = attribute.Value;
				// SourcePage is searched only beneath the Source element that supplied the path,
				// so a SourcePage found elsewhere in the node is ignored.
				attribute = ((System.Collections.IEnumerable)attribute.Parent
					.XPathEvaluate(".//SourcePage/@value"))
					.Cast<XAttribute>().FirstOrDefault();
				if (null == attribute) throw new Exception("Missing attribute: SourcePage/@value");
				Page = Index.Parse(attribute.Value);
			}
			else
			{
				// Without a Source element the zone has no file and falls back to a default Index
				// instead of failing.
				Source = null;
				Page = new Index();
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal override XElement StorePage(ref int? inputfileindex)
		{
			XElement src = new XElement("Source");
			src.Add(new XAttribute("type", "string"));
			// When an input file index is given, the value from JobItem.ParameterInputFile is
			// written instead of Source. The index is passed by ref, so a change made there
			// reaches the caller. Otherwise environment variables are expanded at save time, while
			// Source itself keeps its unexpanded form.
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
