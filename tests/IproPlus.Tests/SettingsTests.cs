/*
 * These tests cover the engine's and a document's setting managers. They add basic, enum and array
 * settings and find them by walking the setting tree. They set values from strings or symbolic
 * names, copy a subtree between managers, and save changes before loading them back after a reset.
 * Unknown names must fail with ArgumentException, whether looked up on the manager or below a
 * node.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Galtarix.OmniPageCSDK.IproPlus;
using Xunit;

namespace IproPlus.Tests
{
	public class SettingsTests
	{
		/// <summary>
		/// Goes depth-first through the node's children. Only nodes with HasSetting are listed, so
		/// group nodes such as "Test" never appear in names.
		/// </summary>
		static void Walk(SettingNode node, List<string> names)
		{
			if (node.HasSetting)
				names.Add(node.FullName);
			foreach (SettingNode child in node)
				Walk(child, names);
		}

		[Fact]
		public void AddedSettingsJoinTheTreeTakeTypedValuesAndCopyToTheDocument()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			engine.GetSettingManager(out SettingManager settings);
			// The type follows the default value: 1.5 makes an STSTYPE_FLOAT, as checked below.
			settings.AddBasicSetting("Test.Scale", 1.5, 0, out SettingNode scale);
			// Values and names pair up by position (1 with Low, 2 with Mid, 4 with High), so
			// setting "High" later stores 4.
			settings.AddEnumSetting("Test.Mode", 2, "1,2,4", "Low,Mid,High", 0, out SettingNode mode);
			settings.AddBasicSetting("Test.Old", "x", 0, out SettingNode old);
			// The deleted setting must no longer show up in the walk.
			settings.DeleteSetting("Test.Old");

			// An empty name gives the root node of the whole tree.
			settings.GetItem("", out SettingNode root);
			var names = new List<string>();
			Walk(root, names);
			Assert.Contains("Kernel.Languages", names);
			Assert.Contains("Test.Scale", names);
			Assert.Contains("Test.Mode", names);
			Assert.DoesNotContain("Test.Old", names);

			Assert.Equal(STSTYPES.STSTYPE_FLOAT, scale.Type);
			// The string is converted to the setting's type. Index -1 stands for the whole value,
			// while an array setting takes an element index, as in SetValue(1, 20) below.
			scale.SetValue(-1, "2.25");
			Assert.Equal(2.25, scale.GetValue());
			Assert.Equal(1.5, scale.DefaultValue());
			mode.SetValue(-1, "High");
			Assert.Equal(4, mode.GetValue());
			Assert.Equal("High", mode.SymbolicValue);
			// Returns the value and name lists as objects, which the asserts cast back to int[]
			// and string[].
			mode.GetEnumInfo(out object values, out object enumNames);
			Assert.Equal(new[] { 1, 2, 4 }, (int[]) values);
			Assert.Equal(new[] { "Low", "Mid", "High" }, (string[]) enumNames);

			document.GetSettingManager(out SettingManager own);
			// Copies the "Test" subtree into the document's manager. Changing the copy afterwards
			// leaves the engine's value at 4, so the two managers hold separate values.
			settings.CopySetting("Test", own, true);
			Assert.Equal(4, own.GetSettingValue("Test.Mode"));
			own.SetSettingValue("Test.Mode", -1, 1);
			Assert.Equal(4, settings.GetSettingValue("Test.Mode"));
			engine.Dispose();
		}

		[Fact]
		public void SavedChangesLoadIntoAManagerReturnedToDefaults()
		{
			Document document = TestImage.NewDocument(out Engine engine);
			document.GetSettingManager(out SettingManager settings);
			// Element 1 is set to 20, giving {1, 20, 3}. Save then writes this array along with
			// the changed Kernel flag.
			settings.AddArraySetting("Test.Weights", new[] { 1, 2, 3 }, 0, out SettingNode weights);
			weights.SetValue(1, 20);
			settings.SetSettingValue("Kernel.OCR.TrainingDataEmbedded", -1, true);
			string file = Path.Combine(TestImage.Folder(), "settings.xml");
			settings.Save(file);

			// SetDefaults returns both the array and the Kernel flag to their defaults, and Load
			// brings both changes back.
			settings.SetDefaults();
			Assert.Equal(new[] { 1, 2, 3 }, (int[]) weights.GetValue());
			Assert.Equal(false, settings.GetSettingValue("Kernel.OCR.TrainingDataEmbedded"));
			settings.Load(file);
			Assert.Equal(new[] { 1, 20, 3 }, (int[]) weights.GetValue());
			Assert.Equal(true, settings.GetSettingValue("Kernel.OCR.TrainingDataEmbedded"));

			// Test.Weights was added only to the document's manager, yet the test expects the
			// engine's manager to give 20 at index 1 once the file is loaded.
			engine.GetSettingManager(out SettingManager fresh);
			fresh.Load(file);
			Assert.Equal(20, fresh.GetSettingValue("Test.Weights", 1));
			engine.Dispose();
		}

		[Fact]
		public void AnUnknownSettingNameFails()
		{
			using (var engine = new Engine())
			{
				engine.GetSettingManager(out SettingManager settings);
				Assert.Throws<ArgumentException>(() => settings.GetSettingValue("Kernel.NoSuchSetting"));
				settings.GetItem("Kernel", out SettingNode kernel);
				Assert.Throws<ArgumentException>(() => kernel.GetItem("Languagez", out SettingNode none));
			}
		}
	}
}
