/*
 * Holds one recognition zone: a rectangle, enum settings, a name and a page index. It converts to
 * and from an XML Zone element. Load reads the attributes and child elements, and Store writes
 * them in the same order. Both delegate the page part to the virtual LoadPage and StorePage, so
 * subclasses can swap the page representation. Enum values are written as names and accepted back
 * as either names or defined integers. Clone is virtual so each subclass returns its own type.
 */
namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Reflection;
	using System.Security.Permissions;
	using System.Xml.XPath;
	using System.Xml.Linq;
	using System.Linq;

	using IproPlus;

	/// <summary>
	/// A Zone describes a geometric rectangle and associated properties.
	/// </summary>
	public class Zone : ICloneable
	{
		#region Public

		/// <summary>
		/// The name of the Zone.
		/// </summary>
		///
		public string Name
		{
			get;
			set;
		}

        /// <summary>
        /// The Rectangle to be analysed
        /// </summary>
        public Rectangle Rectangle
        {
            get;
            set;
        }

		/// <summary>
		/// The ZONETYPE of the Zone.
		/// </summary>
		///
		public ZONETYPE Type
		{
			get;
			set;
		}

		/// <summary>
		/// The FILLINGMETHOD of the Zone.
		/// </summary>
		///
		public FILLINGMETHOD Method
		{
			get;
			set;
		}

		/// <summary>
		/// The RECOGNITIONMODULE of the Zone.
		/// </summary>
		///
		public RECOGNITIONMODULE Module
		{
			get;
			set;
		}


		/// <summary>
		/// The Page of the Project to apply the Zone.
		/// </summary>
		///
		public Index Page
		{
			get;
			set;
		}

		/// <summary>
		/// The image considered by the coordinates of the Zone.
		/// </summary>
		///
		public IMAGEINDEX Coordinates
		{
			get;
			set;
		}

		/// <summary>
		/// The UNITTYPE of the Zone.
		/// </summary>
		///
		public UNITTYPE Unit
		{
			get;
			set;
		}

		/// <summary>
		/// Provides a constructor for the Zone class which inits the standard properties.
		/// </summary>
		///
		public Zone()
		{
			// Page is set here so a zone never starts with a null Page, and StorePage can call
			// Page.ToString without a check.
			Coordinates = IMAGEINDEX.NONE_AFTER;
			Page = new Index();
		}

		/// <summary>
		/// Provides a deep copy function for everything except the actual OCR Documents.
		/// </summary>
		///
		/// <returns>A deep copy of the Zone.</returns>
		///
		public virtual object Clone()
		{
			Zone clone = new Zone();

			// An empty Name stays unset in the clone, so it becomes null there.
			if (!String.IsNullOrEmpty(Name)) clone.Name = (string)Name.Clone();
            clone.Rectangle = Rectangle;
			clone.Type = Type;
			clone.Method = Method;
			clone.Module = Module;
			// When the original Page is null, the clone keeps the fresh Index from its
			// constructor.
			if (null != Page) clone.Page = (Index)Page.Clone();
			clone.Coordinates = Coordinates;
			clone.Unit = Unit;
			return clone;
		}

		/// <summary>
		/// Provides a conversion to a string for data-binding.
		/// </summary>
		///
		/// <returns>The Name of the Zone.</returns>
		///
		public override string ToString()
		{
			// Data binding shows the Name. Without one, it shows the runtime type name in
			// developer mode, or a prompt string otherwise.
			if (!String.IsNullOrEmpty(Name)) return Name;
			else if (Personalization.DeveloperMode) return GetType().Name;
			else return "Enter a name!";
		}

		#endregion

		#region Private

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal virtual void LoadPage(XElement node)
		{
			// The Page element is required here, and its absence throws. Subclasses can override
			// this to read a different element.
			XAttribute attribute = ((System.Collections.IEnumerable)node.XPathEvaluate(".//Page/@value"))
				.Cast<XAttribute>().FirstOrDefault();
			if (null == attribute) throw new Exception("Missing attribute: Page/@value");
			Page = Index.Parse(attribute.Value);
		}

		/// <summary>
		/// Loads the properties of the Zone from an XML node.
		/// </summary>
		///
		/// <param name="node">The XML node describing the Zone.</param>
		///
		
		public virtual void Load(XElement node)
		{
			XAttribute attribute = node.Attribute("value");
			if (null == attribute) throw new Exception("Missing attribute: value");
			int zonetype;
			// Each enum accepts either a number or a name. A number must be defined in the enum,
			// or it throws. Any other text goes to Enum.Parse, which throws on an unknown name.
			// Store writes names, so reloading its output takes the Enum.Parse path.
			if (int.TryParse(attribute.Value, out zonetype))
			{
				if (!Enum.IsDefined(typeof(ZONETYPE), zonetype)) throw new Exception("Invalid ZONETYPE value");
				Type = (ZONETYPE)Enum.ToObject(typeof(ZONETYPE), zonetype);
			}
			else Type = (ZONETYPE)Enum.Parse(typeof(ZONETYPE), attribute.Value);
            
            // XML holds edges, but the Rectangle holds origin and size. Left and top are read
            // first because width and height are computed from them.
            Rectangle rect = new Rectangle();
			attribute = node.Attribute("left");
			if (null == attribute) throw new Exception("Missing attribute: left");
			rect.X = int.Parse(attribute.Value);
			attribute = node.Attribute("top");
			if (null == attribute) throw new Exception("Missing attribute: top");
			rect.Y = int.Parse(attribute.Value);
			attribute = node.Attribute("right");
			if (null == attribute) throw new Exception("Missing attribute: right");
			// Example: left 10 and right 110 give X 10 and Width 100, and Store writes Right back
			// as 110.
			rect.Width = int.Parse(attribute.Value) - rect.X;
			attribute = node.Attribute("bottom");
			if (null == attribute) throw new Exception("Missing attribute: bottom");
			rect.Height = int.Parse(attribute.Value) - rect.Y;
            Rectangle = rect;
			attribute = ((System.Collections.IEnumerable)node.XPathEvaluate(".//Name/@value"))
				.Cast<XAttribute>().FirstOrDefault();
			// Name is the only optional field and stays null when the element is missing. An empty
			// value attribute loads as an empty string.
			Name = null != attribute ? attribute.Value : null;
			attribute = ((System.Collections.IEnumerable)node.XPathEvaluate(".//FillingMethod/@value"))
				.Cast<XAttribute>().FirstOrDefault();
			if (null == attribute) throw new Exception("Missing attribute: FillingMethod/@value");
			int fillingmethod;
			if (int.TryParse(attribute.Value, out fillingmethod))
			{
				if (!Enum.IsDefined(typeof(FILLINGMETHOD), fillingmethod)) throw new Exception("Invalid FILLINGMETHOD value");
				Method = (FILLINGMETHOD)Enum.ToObject(typeof(FILLINGMETHOD), fillingmethod);
			}
			else Method = (FILLINGMETHOD)Enum.Parse(typeof(FILLINGMETHOD), attribute.Value);
			attribute = ((System.Collections.IEnumerable)node.XPathEvaluate(".//RecognitionModule/@value"))
				.Cast<XAttribute>().FirstOrDefault();
			if (null == attribute) throw new Exception("Missing attribute: RecognitionModule/@value");
			int recognitionmodule;
			if (int.TryParse(attribute.Value, out recognitionmodule))
			{
				if (!Enum.IsDefined(typeof(RECOGNITIONMODULE), recognitionmodule)) throw new Exception("Invalid RECOGNITIONMODULE value");
				Module = (RECOGNITIONMODULE)Enum.ToObject(typeof(RECOGNITIONMODULE), recognitionmodule);
			}
			else Module = (RECOGNITIONMODULE)Enum.Parse(typeof(RECOGNITIONMODULE), attribute.Value);
			// The page part is read between RecognitionModule and UnitType through the virtual
			// LoadPage. This lets a subclass read Source and SourcePage instead of Page.
			LoadPage(node);
			attribute = ((System.Collections.IEnumerable)node.XPathEvaluate(".//UnitType/@value"))
				.Cast<XAttribute>().FirstOrDefault();
			if (null == attribute) throw new Exception("Missing attribute: UnitType/@value");
			int unittype;
			if (int.TryParse(attribute.Value, out unittype))
			{
				if (!Enum.IsDefined(typeof(UNITTYPE), unittype)) throw new Exception("Invalid UNITTYPE value");
				Unit = (UNITTYPE)Enum.ToObject(typeof(UNITTYPE), unittype);
			}
			else Unit = (UNITTYPE)Enum.Parse(typeof(UNITTYPE), attribute.Value);
			attribute = ((System.Collections.IEnumerable)node.XPathEvaluate(".//PageCoordinates/@value"))
				.Cast<XAttribute>().FirstOrDefault();
			if (null == attribute) throw new Exception("Missing attribute: PageCoordinates/@value");
			int imageindex;
			if (int.TryParse(attribute.Value, out imageindex))
			{
				if (!Enum.IsDefined(typeof(IMAGEINDEX), imageindex)) throw new Exception("Invalid IMAGEINDEX value");
				Coordinates = (IMAGEINDEX)Enum.ToObject(typeof(IMAGEINDEX), imageindex);
			}
			else Coordinates = (IMAGEINDEX)Enum.Parse(typeof(IMAGEINDEX), attribute.Value);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal virtual XElement StorePage(ref int? inputfileindex)
		{
			// Writes the page index in the element form that the base LoadPage reads back.
			XElement xpage = new XElement("Page");
			xpage.Add(new XAttribute("type", "integer"));
			xpage.Add(new XAttribute("value", Page.ToString()));
			return xpage;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal virtual XElement Store(ref int? inputfileindex)
		{
			XElement zone = new XElement("Zone");
			zone.Add(new XAttribute("type", "integer"));
			// The zone type goes into the element's own value attribute as the enum name, even
			// though the type attribute says integer. Load accepts both forms.
			zone.Add(new XAttribute("value", Type.ToString()));
			zone.Add(new XAttribute("left", Rectangle.Left));
			zone.Add(new XAttribute("top", Rectangle.Top));
			// Right and Bottom are X plus Width and Y plus Height, so the edges round-trip through
			// Load exactly.
			zone.Add(new XAttribute("right", Rectangle.Right));
			zone.Add(new XAttribute("bottom", Rectangle.Bottom));
			XElement xname = new XElement("Name");
			xname.Add(new XAttribute("type", "string"));
			// A null Name is written as an empty string, so after reloading it becomes an empty
			// string rather than null.
			xname.Add(new XAttribute("value", String.IsNullOrEmpty(Name) ? "" : Name));
			zone.Add(xname);
			XElement xfillingmethod = new XElement("FillingMethod");
			xfillingmethod.Add(new XAttribute("type", "integer"));
			xfillingmethod.Add(new XAttribute("value", Method.ToString()));
			zone.Add(xfillingmethod);
			XElement xrecognitionmodule = new XElement("RecognitionModule");
			xrecognitionmodule.Add(new XAttribute("type", "integer"));
			xrecognitionmodule.Add(new XAttribute("value", Module.ToString()));
			zone.Add(xrecognitionmodule);
			// The page part comes from the virtual StorePage, which subclasses override. A null
			// result leaves the page element out entirely.
			XElement xpage = StorePage(ref inputfileindex);
			if (xpage != null) zone.Add(xpage);
			XElement xunittype = new XElement("UnitType");
			xunittype.Add(new XAttribute("type", "integer"));
			xunittype.Add(new XAttribute("value", Unit.ToString()));
			zone.Add(xunittype);
			XElement xpagecoordinates = new XElement("PageCoordinates");
			xpagecoordinates.Add(new XAttribute("type", "integer"));
			xpagecoordinates.Add(new XAttribute("value", Coordinates.ToString()));
			zone.Add(xpagecoordinates);
			return zone;
		}

		#endregion
	}
}
