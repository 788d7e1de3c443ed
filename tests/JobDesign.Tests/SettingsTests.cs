/*
 * These tests check the JobDesign Settings object, whose property types are built at runtime from
 * the engine's setting tree. The static constructor sets the build flags before any test in this
 * class creates a Settings. The tests cover the generated property layout, enums and an XML round
 * trip of changed values. A second AppDomain checks that a later start loads the types this run
 * saved, so they are not dynamic there.
 */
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
		/// <summary>
		/// The flags must be set before the first Settings instance is built in this domain; the
		/// test class is only touched after this constructor has run.
		/// </summary>
		static SettingsTests()
		{
			// This run builds the types anew (and saves them), with the hidden settings listed.
			Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.Properties.Settings.Default.CreateRuntime = true;
			Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn.Properties.Settings.Default.HiddenSettings = true;
		}

		/// <summary>
		/// Looks up a property on the Kernel group object. The owner is returned because
		/// PropertyDescriptor.GetValue and SetValue need the object that holds the property.
		/// </summary>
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
			// The generated assembly holds its own RECERR enum, whose names must match the SDK's
			// RECERR.
			Assert.Equal(Enum.GetNames(typeof(Galtarix.OmniPageCSDK.IproPlus.RECERR)), Enum.GetNames(settings.Setting.GetType().Assembly.GetType("RECERR")));
			PropertyDescriptor spelllanguage = Setting(settings, "SpellLanguage", out object kernel);
			Assert.Equal("LANG_ENG", spelllanguage.GetValue(kernel).ToString());
			// OCR is a group under Kernel, so its property type is itself a generated type with a
			// TrainingDataEmbedded bool.
			Assert.Equal(typeof(bool), Setting(settings, "OCR", out _).PropertyType.GetProperty("TrainingDataEmbedded").PropertyType);

			// The value must be of the generated enum type, so it is parsed through the property's
			// own type.
			spelllanguage.SetValue(kernel, Enum.Parse(spelllanguage.PropertyType, "LANG_GER"));
			PropertyDescriptor dictionaries = Setting(settings, "VerticalDictionaries", out _);
			dictionaries.SetValue(kernel, Enum.ToObject(dictionaries.PropertyType, 17));
			// The test expects GetXML to write only the two changed settings; the assert sorts
			// them, so their order in the XML does not matter.
			XElement xml = settings.GetXML(false, null);
			// An enum whose names are not the engine's constants is written as its number.
			Assert.Equal(new[] { "Kernel.SpellLanguage=LANG_GER", "Kernel.VerticalDictionaries=17" },
				xml.Elements("Setting").Select(s => (string)s.Attribute("settingname") + "=" + (string)s.Attribute("value")).OrderBy(s => s));

			var loaded = new Settings();
			// SetXML reads Setting elements wrapped in a JobItem element.
			loaded.SetXML(new XElement("JobItem", xml), null);
			Assert.Equal("LANG_GER", Setting(loaded, "SpellLanguage", out kernel).GetValue(kernel).ToString());
			Assert.Equal(17, (int)Setting(loaded, "VerticalDictionaries", out kernel).GetValue(kernel));
		}

		[Fact]
		public void TheNextStartLoadsTheSettingsTypesThatThisOneBuiltAndSaved()
		{
			// In this domain the static constructor asked for new types, so the Settings types
			// come from a dynamic assembly.
			Assert.True(new Settings().Setting.GetType().Assembly.IsDynamic);
			// The new domain copies this domain's setup. Data passes back only as a string through
			// SetData and GetData, and the expected "False" there means the types were loaded
			// rather than built.
			AppDomain next = AppDomain.CreateDomain("next start", null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				next.DoCallBack(NextStart.Run);
				Assert.Equal("False Kernel.SpellLanguage CSDKParameters", next.GetData("result"));
			}
			finally
			{
				// Unloading in finally ensures a failed assert does not leave the second domain
				// loaded.
				AppDomain.Unload(next);
			}
		}

		/// <summary>The next start; it touches nothing of SettingsTests, whose constructor asks for new types.</summary>
		static class NextStart
		{
			public static void Run()
			{
				var settings = new Settings();
				object kernel = TypeDescriptor.GetProperties(settings)["Kernel"].GetValue(settings);
				PropertyDescriptor spelllanguage = TypeDescriptor.GetProperties(kernel)["SpellLanguage"];
				spelllanguage.SetValue(kernel, Enum.Parse(spelllanguage.PropertyType, "LANG_GER"));
				// The three checks come back in one string: the dynamic flag, the first changed
				// setting's name and the type name of a Parameters object.
				AppDomain.CurrentDomain.SetData("result", settings.Setting.GetType().Assembly.IsDynamic + " " + (string)settings.GetXML(false, null).Element("Setting").Attribute("settingname") + " " + new Parameters().Parameter.GetType().Name);
			}
		}
	}
}
