// The engine's stand-in: the engine's scanners (one virtual folder scanner), their selection and configuration file.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// The scanners. The configuration file (Scanners.xml, in the folder that ConfigFileLocation
	/// names) holds what SaveSettings writes; ScannerWizard initializes and selects the scanner and
	/// writes that file.
	/// </summary>
	public class Scanners : ItemList<Scanner>, IScanners
	{
		readonly Engine engine;
		string customerID = "";

		public Scanners(Engine engine)
		{
			this.engine = engine;
			items.Add(new Scanner(engine, this));
		}

		public IEngine Engine => engine;
		public SCCFG_LOC ConfigFileLocation { get; set; }
		public string CustomerID { set => customerID = value ?? ""; }

		/// <summary>Index is a position or a scanner name.</summary>
		public IScanner this[object Index] => Index is string name
			? items.FirstOrDefault(s => s.Name == name) ?? throw new ArgumentException("There is no scanner named \"" + name + "\".", "Index")
			: items[Position(Index)];

		/// <summary>The path of the scanner configuration file.</summary>
		public string ConfigFile
		{
			get
			{
				string dir = ConfigFileLocation == SCCFG_LOC.SCCFG_LOC_APPLICATION ? AppDomain.CurrentDomain.BaseDirectory
					: Path.Combine(Environment.GetFolderPath(ConfigFileLocation == SCCFG_LOC.SCCFG_LOC_COMMON
						? Environment.SpecialFolder.CommonApplicationData : Environment.SpecialFolder.ApplicationData), "IproPlus");
				return Path.Combine(dir, "Scanners.xml");
			}
		}

		/// <summary>The folder that the configuration file gives the named scanner, or null.</summary>
		public string ConfiguredFolder(string name)
		{
			if (!File.Exists(ConfigFile))
				return null;
			XElement s = XDocument.Load(ConfigFile).Root.Elements("scanner").FirstOrDefault(e => (string) e.Attribute("name") == name);
			string folder = (string) s?.Attribute("folder");
			return string.IsNullOrEmpty(folder) ? null : folder;
		}

		public void SelectionChanged(Scanner s) => Fire<IScannersEvents>(x => x.FireSelectionChanged(this, s));

		public void ScannerWizard(string ApplicationName, IntPtr hWnd, bool Asynchronously)
		{
			void Work()
			{
				Scanner s = items[0];
				s.Init(false, "");
				s.Select();
				Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
				SaveSettings(ConfigFile);
			}
			if (Asynchronously)
			{
				new Thread(() =>
				{
					int code = 0;
					try { Work(); }
					catch (Exception e) { code = e.HResult; }
					Fire<IScannersEvents>(x => x.FireScanWizardFinished(this, code));
				}) { IsBackground = true }.Start();
				return;
			}
			try { Work(); }
			catch (Exception e)
			{
				Fire<IScannersEvents>(x => x.FireScanWizardFinished(this, e.HResult));
				throw;
			}
			Fire<IScannersEvents>(x => x.FireScanWizardFinished(this, 0));
		}

		public void SaveSettings(string FileName)
		{
			new XElement("scanners", new XAttribute("selected", items.FirstOrDefault(s => s.Selected)?.Name ?? ""),
				items.Select(s => s.ToXml())).Save(FileName);
		}

		/// <summary>Reads a file of SaveSettings (or of Scanner.SaveSettings) into the scanners and their selection.</summary>
		public void LoadSettings(string FileName)
		{
			XElement root = XDocument.Load(FileName).Root;
			foreach (XElement e in root.Name == "scanner" ? new[] { root } : root.Elements("scanner").ToArray())
				items.FirstOrDefault(s => s.Name == (string) e.Attribute("name"))?.FromXml(e);
			Scanner chosen = items.FirstOrDefault(s => s.Name == (string) root.Attribute("selected"));
			if (chosen != null)
				chosen.Select();
			Fire<IScannersEvents>(x => x.FireSettingsLoaded(this));
		}

		public void GetPaperSize(RSDPP PaperFormat, out int Width, out int Height) => Scanner.StandardSize(PaperFormat, out Width, out Height);

		/// <summary>
		/// The scanner selected among the engine's scanners (Setting not given, or the engine's
		/// manager), or the one that a setting manager names, with the settings kept there.
		/// </summary>
		public IScanner Selected(ISettingManager Setting)
		{
			if (Setting == null || Setting == engine.SettingManager)
				return items.FirstOrDefault(s => s.Selected) ?? throw new InvalidOperationException("No scanner is selected.");
			string name = Scanner.Get(Setting, "Scanning.Scanner") as string;
			Scanner device = items.FirstOrDefault(s => s.Name == name) ?? throw new InvalidOperationException("The setting manager selects no scanner.");
			var c = new Scanner(engine, this, device, Setting);
			c.CopyFrom(Setting);
			return c;
		}
	}
}
