using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
    /// <summary>
    /// A text that a TextView edits, with the external editor it may be edited in.
    /// </summary>
    internal abstract class PersistText
    {
        protected PersistText(string text, bool editable)
        {
            Text = text ?? "";
            Editable = editable;
        }

        public string Text { get; set; }

        /// <summary>
        /// False for a text that is only shown.
        /// </summary>
        public bool Editable { get; private set; }

        /// <summary>
        /// The program of the external editor; empty for none.
        /// </summary>
        public string Editor { get; set; }

        /// <summary>
        /// The extension of the file that the external editor edits.
        /// </summary>
        protected abstract string Extension { get; }

        /// <summary>
        /// What is wrong with a text, or null when it may be stored.
        /// </summary>
        public virtual string Check(string text)
        {
            return null;
        }

        /// <summary>
        /// Runs the external editor on a temporary file with the text and gives the file's text
        /// when the editor exits.
        /// </summary>
        public string EditExternally(string text)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + Extension);
            File.WriteAllText(file, text);
            try
            {
                using (Process process = Process.Start(Editor, "\"" + file + "\""))
                {
                    process.WaitForExit();
                }
                return File.ReadAllText(file);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }

    /// <summary>
    /// An XML text: it must be well-formed to be stored.
    /// </summary>
    internal class XMLPersistText : PersistText
    {
        public XMLPersistText(string text, bool editable)
            : base(text, editable)
        {
        }

        protected override string Extension
        {
            get { return ".xml"; }
        }

        public override string Check(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;
            try
            {
                XDocument.Parse(text);
                return null;
            }
            catch (XmlException e)
            {
                return e.Message;
            }
        }
    }

    /// <summary>
    /// A C# script.
    /// </summary>
    internal class CSharpPersistText : PersistText
    {
        public CSharpPersistText(string text, bool editable)
            : base(text, editable)
        {
        }

        protected override string Extension
        {
            get { return ".cs"; }
        }
    }

    /// <summary>
    /// A dialog that shows a text and, if it is editable, edits it (also in its external editor).
    /// On OK the edited text is stored in the PersistText.
    /// </summary>
    internal class TextView : EditorDialog
    {
        readonly TextBox textbox;

        public TextView(PersistText persisttext)
            : base("", new TextBox(), new Size(720, 520), persisttext.Editable)
        {
            PersistText = persisttext;
            textbox = (TextBox)Controls[0];
            textbox.Multiline = true;
            textbox.ScrollBars = ScrollBars.Both;
            textbox.WordWrap = false;
            textbox.AcceptsReturn = true;
            textbox.AcceptsTab = true;
            textbox.Font = new Font(FontFamily.GenericMonospace, 9);
            textbox.ReadOnly = !persisttext.Editable;
            textbox.Text = persisttext.Text;
            if (persisttext.Editable)
            {
                Button editor = new Button { Text = "Editor...", Enabled = !string.IsNullOrEmpty(persisttext.Editor) };
                editor.Click += delegate { textbox.Text = PersistText.EditExternally(textbox.Text); };
                buttons.Controls.Add(editor);
            }
        }

        public PersistText PersistText { get; private set; }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                string error = PersistText.Check(textbox.Text);
                if (error != null)
                {
                    MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
                else
                {
                    PersistText.Text = textbox.Text;
                }
            }
            base.OnFormClosing(e);
        }
    }
}
