/*
 * This test loads each zone type of the JobDesign built-ins from job XML and stores it back. It
 * covers plain, named, rectangle and indexed zones and their qualified forms. The constants are
 * reusable XML pieces; an XML Zone element gets its edges as attributes and its fields as child
 * elements. The plain forms read their page from a Page element, and the qualified forms take
 * source and page from a Source element.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using Galtarix.OmniPageCSDK.IproPlus;
using Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn;
using Xunit;

namespace JobDesign.Tests
{
	public class ZoneTests
	{
		const string Page = "<Page type='integer' value='-1'/>";
		const string Source = "<Source type='string' value='scan.tif'><SourcePage type='integer' value='3'/></Source>";
		const string Units = "<UnitType type='integer' value='MILLIMETER'/><PageCoordinates type='integer' value='ZONE'/>";
		/// <summary>
		/// Edges 10, 20, 110, 70 become Rectangle(10, 20, 100, 50), since the width is 110 − 10 and
		/// the height is 70 − 20.
		/// </summary>
		const string Edges = "left='10' top='20' right='110' bottom='70'";

		static XElement Xml(string attributes, string content) => XElement.Parse("<Zone " + attributes + ">" + content + "</Zone>");

		[Fact]
		public void ZonesAreLoadedFromJobXmlAndStoredBack()
		{
			// Starts null and is passed by reference to every Store call.
			int? index = null;
			const string module = "RM_MACHINEPRINT";
			// The test expects FillingMethod 3 to read as FM_BARCODE; the module is given by name.
			string zonecontent = "<Name type='string' value='total'/><FillingMethod type='integer' value='3'/><RecognitionModule type='integer' value='" + module + "'/>";

			var zone = new Zone();
			// The zone type arrives as a name even though the attribute says integer.
			zone.Load(Xml("type='integer' value='ZONETYPE_Table' " + Edges, zonecontent + Page + Units));
			Assert.Equal(("total", new Rectangle(10, 20, 100, 50), ZONETYPE.ZONETYPE_Table, FILLINGMETHOD.FM_BARCODE, -1, UNITTYPE.MILLIMETER, IMAGEINDEX.ZONE),
				(zone.Name, zone.Rectangle, zone.Type, zone.Method, zone.Page.Value, zone.Unit, zone.Coordinates));
			var zonecopy = new Zone();
			zonecopy.Load(zone.Store(ref index));
			// Storing the copy must give the same XML text as storing the original.
			Assert.Equal(zone.Store(ref index).ToString(), zonecopy.Store(ref index).ToString());

			var named = new NamedZone();
			named.Load(Xml("", "<Name type='string' value='date'/>" + Page + Units));
			var namedcopy = new NamedZone();
			namedcopy.Load(named.Store(ref index));
			Assert.Equal(("date", -1, UNITTYPE.MILLIMETER), (namedcopy.Name, namedcopy.Page.Value, namedcopy.Unit));

			var rectangle = new ZoneRectangle();
			rectangle.Load(Xml(Edges, Page + Units));
			var rectanglecopy = new ZoneRectangle();
			rectanglecopy.Load(rectangle.Store(ref index));
			Assert.Equal((new Rectangle(10, 20, 100, 50), IMAGEINDEX.ZONE), (rectanglecopy.Rectangle, rectanglecopy.Coordinates));

			var indexed = new IndexedZone();
			indexed.Load(Xml("", Page + "<Index type='integer' value='2'/>" + Units));
			var indexedcopy = new IndexedZone();
			indexedcopy.Load(indexed.Store(ref index));
			Assert.Equal((-1, 2), (indexedcopy.Page.Value, indexedcopy.Index.Value));

			// The qualified forms take their page from their Source.
			var qualified = new QualifiedZone();
			// No Page element is given, so page 3 comes from SourcePage. The numeric type value 1
			// is expected to read as ZONETYPE_Text, as checked at the end.
			qualified.Load(Xml("type='integer' value='1' " + Edges, zonecontent + Source + Units));
			var qualifiednamed = new QualifiedNamedZone();
			qualifiednamed.Load(Xml("", "<Name type='string' value='date'/>" + Source + Units));
			var qualifiedrectangle = new QualifiedZoneRectangle();
			qualifiedrectangle.Load(Xml(Edges, Source + Units));
			var qualifiedindexed = new QualifiedIndexedZone();
			qualifiedindexed.Load(Xml("", Source + "<Index type='integer' value='2'/>" + Units));
			Assert.All(new[] { (qualified.Source, qualified.Page.Value), (qualifiednamed.Source, qualifiednamed.Page.Value),
				(qualifiedrectangle.Source, qualifiedrectangle.Page.Value), (qualifiedindexed.Source, qualifiedindexed.Page.Value) },
				loaded => Assert.Equal(("scan.tif", 3), loaded));
			Assert.Equal(ZONETYPE.ZONETYPE_Text, qualified.Type);
		}
	}
}
