using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.CSDK;
using Xunit;

namespace JobDesign.Tests
{
	public class SettingsTests
	{
		static SettingsTests()
		{
			Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.Properties.Settings.Default.HiddenSettings = true;
		}

		static PropertyDescriptor Setting(object settings, string name, out object owner)
		{
			owner = TypeDescriptor.GetProperties(settings)["Kernel"].GetValue(settings);
			return TypeDescriptor.GetProperties(owner)[name];
		}

		[Fact]
		public void EngineSettingsTypeIsBuiltFromTheSettingTreeAndAChangedSettingRoundTripsThroughXml()
		{
			var settings = new Settings();
			// The hidden settings are listed (HiddenSettings), and the error codes named as the engine names them.
			Assert.NotNull(TypeDescriptor.GetProperties(settings)["Global"]);
			Assert.Equal(Enum.GetNames(typeof(Galtarix.OmniPageCSDK.IproPlus.RECERR)), Enum.GetNames(settings.Setting.GetType().Assembly.GetType("RECERR")));
			PropertyDescriptor spelllanguage = Setting(settings, "SpellLanguage", out object kernel);
			Assert.Equal("LANG_ENG", spelllanguage.GetValue(kernel).ToString());
			Assert.Equal(typeof(bool), Setting(settings, "OCR", out _).PropertyType.GetProperty("TrainingDataEmbedded").PropertyType);

			spelllanguage.SetValue(kernel, Enum.Parse(spelllanguage.PropertyType, "LANG_GER"));
			PropertyDescriptor dictionaries = Setting(settings, "VerticalDictionaries", out _);
			dictionaries.SetValue(kernel, Enum.ToObject(dictionaries.PropertyType, 17));
			XElement xml = settings.GetXML(false, null);
			// An enum whose names are not the engine's constants is written as its number.
			Assert.Equal(new[] { "Kernel.SpellLanguage=LANG_GER", "Kernel.VerticalDictionaries=17" },
				xml.Elements("Setting").Select(s => (string)s.Attribute("settingname") + "=" + (string)s.Attribute("value")).OrderBy(s => s));

			var loaded = new Settings();
			loaded.SetXML(new XElement("JobItem", xml), null);
			Assert.Equal("LANG_GER", Setting(loaded, "SpellLanguage", out kernel).GetValue(kernel).ToString());
			Assert.Equal(17, (int)Setting(loaded, "VerticalDictionaries", out kernel).GetValue(kernel));
		}
	}
}
