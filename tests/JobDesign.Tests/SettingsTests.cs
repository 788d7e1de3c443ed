using System;
using System.ComponentModel;
using System.Xml.Linq;
using Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.CSDK;
using Xunit;

namespace JobDesign.Tests
{
	public class SettingsTests
	{
		static PropertyDescriptor Setting(object settings, string name, out object owner)
		{
			owner = TypeDescriptor.GetProperties(settings)["Kernel"].GetValue(settings);
			return TypeDescriptor.GetProperties(owner)[name];
		}

		[Fact]
		public void EngineSettingsTypeIsBuiltFromTheSettingTreeAndAChangedSettingRoundTripsThroughXml()
		{
			var settings = new Settings();
			PropertyDescriptor spelllanguage = Setting(settings, "SpellLanguage", out object kernel);
			Assert.Equal("LANG_ENG", spelllanguage.GetValue(kernel).ToString());
			Assert.Equal(typeof(bool), Setting(settings, "OCR", out _).PropertyType.GetProperty("TrainingDataEmbedded").PropertyType);

			spelllanguage.SetValue(kernel, Enum.Parse(spelllanguage.PropertyType, "LANG_GER"));
			XElement xml = settings.GetXML(false, null);
			XElement setting = Assert.Single(xml.Elements("Setting"));
			Assert.Equal("Kernel.SpellLanguage", (string)setting.Attribute("settingname"));

			var loaded = new Settings();
			loaded.SetXML(new XElement("JobItem", xml), null);
			Assert.Equal("LANG_GER", Setting(loaded, "SpellLanguage", out kernel).GetValue(kernel).ToString());
		}
	}
}
