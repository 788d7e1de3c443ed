/*
 * A designer property editor whose button opens a text dialog for a string property bound to its
 * Text dependency property. The dialog's text kind, XML or C#, comes from the TextTypeAttribute on
 * the bound model property. Setting Text after the dialog returns OK pushes the edited text back
 * through the binding.
 */
namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
	using System;
	using System.Activities.Presentation;
	using System.Activities.Presentation.Model;
	using System.ComponentModel;
	using System.Reflection;
	using System.Windows;
	using System.Windows.Data;

	using JobDesign.BuiltIn.Properties;

	/// <summary>
	/// Interaction logic for TextPropertyEditor.xaml
	/// </summary>
	///
	internal partial class TextPropertyEditor
	{
		#region Static

		/// <summary>
		/// Represents the Text dependency property.
		/// </summary>
		///
		public static readonly DependencyProperty TextProperty =
			DependencyProperty.Register("Text", typeof(string), typeof(TextPropertyEditor));

		#endregion

		#region Public

		/// <summary>
		/// Provides a constructor for the TextPropertyEditor class.
		/// </summary>
		///
		public TextPropertyEditor()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Gets or sets the Text property.
		/// </summary>
		///
		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}

		#endregion

		#region Private

		/// <summary>
		/// Finds the attribute by reflecting on the property that the Text binding resolves to on
		/// its ModelItem source. It returns null when there is no binding or the resolved source is
		/// not a ModelItem.
		/// </summary>
		private Attribute GetAttribute(Type type)
		{
			ModelItem source = null;
			BindingExpression path = GetBindingExpression(TextProperty);
			if (null != path) source = path.ResolvedSource as ModelItem;
			if (null != source)
				return Attribute.GetCustomAttribute(source.ItemType.GetProperty(path.ResolvedSourcePropertyName), type);
			else return null;
		}

		private void OnButtonClick(object sender, RoutedEventArgs e)
		{
			/* Check for ReadOnly: */
			ModelItem source = null;
			BindingExpression path = GetBindingExpression(TextProperty);
			if (null != path) source = path.ResolvedSource as ModelItem;
			// When the bound model's editing context is read-only, the click does nothing and no
			// dialog opens.
			if (null != source) // Edit TextProperty
			{
				EditingContext context = source.GetEditingContext();
				if (null != context && context.Items.GetValue<System.Activities.Presentation.Hosting.ReadOnlyState>().IsReadOnly) return; // ReadOnly
			}

			/* Get TextTypeAttribute: */
			TextTypeAttribute type = GetAttribute(typeof(TextTypeAttribute)) as TextTypeAttribute;
			// A bound property with no TextTypeAttribute makes the button do nothing.
			if (null == type) return;

			/* Prepare TextView: */
			string value = Text;
			if (!String.IsNullOrEmpty(value)) value = (string)value.Clone();
			PersistText persist = null;
			string typeName = null;
			// The text kind picks the persistence class, the external editor setting and the label
			// shown on the dialog.
			switch (type.TextType)
			{
				case TextType.XML:
					persist = new XMLPersistText(value, true);
					persist.Editor = Settings.Default.XMLEditor;
					typeName = "XML Script";
					break;
				case TextType.CSharp:
					persist = new CSharpPersistText(value, true);
					persist.Editor = Settings.Default.CSEditor;
					typeName = "C# Script";
					break;
			}
			using TextView view = new TextView(persist);
			view.Text = typeName;
			// Any result other than OK leaves Text unchanged.
			if (view.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

			/* Update Text: */
			Text = view.PersistText.Text;
		}

		#endregion
	}
}
