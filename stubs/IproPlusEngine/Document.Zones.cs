// The engine's stand-in: a document's zoning settings, zone template and zoning of its pages.
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public partial class Document
	{
		internal string zoneTemplateName = "";
		internal bool zoneTemplateEmbedded;

		/// <summary>When true, zoning marks the blocks of vertical bars as bar code zones (FM_BARCODE), which recognition skips.</summary>
		public bool FindBarZones { get; set; }
		public int AutoZoning_Column { get; set; }
		public int AutoZoning_Table { get; set; }
		public int AutoZoning_Graphics { get; set; }
		public bool AutoZoning_Form { get; set; }
		public bool AutoZoning_FreeForm { get; set; }

		public void LocateZones(int Flags, object Pages)
		{
			foreach (Page p in PagesOf(Pages))
				p.LocateZones(Flags);
		}

		public void ApplyZoneTemplate(string Name, bool Embedded, object Pages)
		{
			foreach (Page p in PagesOf(Pages))
				p.ApplyZoneTemplate(Name, Embedded);
		}

		/// <summary>
		/// Sets the document's zone template (a file, or embedded custom data): LocateZones applies it
		/// to pages that have no user zones. An empty name clears it.
		/// </summary>
		public void SetZoneTemplate(string Name, bool Embedded)
		{
			if (!string.IsNullOrEmpty(Name))
				UserZones.ReadTemplate(this, Name, Embedded);
			zoneTemplateName = Name ?? "";
			zoneTemplateEmbedded = Embedded;
		}

		public void GetZoneTemplate(out string Name, out bool Embedded)
		{
			Name = zoneTemplateName;
			Embedded = zoneTemplateEmbedded;
		}
	}
}
