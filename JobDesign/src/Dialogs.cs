using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
    /// <summary>
    /// A dialog with OK and Cancel below its content; one that only shows has Close instead.
    /// </summary>
    internal class EditorDialog : Form
    {
        protected readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };

        public EditorDialog(string caption, Control content, Size size, bool editable = true)
        {
            Text = caption;
            ClientSize = size;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            content.Dock = DockStyle.Fill;
            Button cancel = new Button { Text = editable ? "Cancel" : "Close", DialogResult = DialogResult.Cancel };
            buttons.Controls.Add(cancel);
            CancelButton = cancel;
            if (editable)
            {
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                buttons.Controls.Add(ok);
                AcceptButton = ok;
            }
            Controls.Add(content);
            Controls.Add(buttons);
        }

        /// <summary>
        /// A password typed in a masked box, or null when cancelled.
        /// </summary>
        public static string AskPassword(string caption)
        {
            TextBox box = new TextBox { UseSystemPasswordChar = true };
            using (EditorDialog dialog = new EditorDialog(caption, box, new Size(320, 60)))
            {
                return dialog.ShowDialog() == DialogResult.OK ? box.Text : null;
            }
        }

        /// <summary>
        /// The value of a flags enum with the flags checked in a list, or null when cancelled.
        /// </summary>
        public static object AskFlags(string caption, Type type, object value)
        {
            int current = value != null ? Convert.ToInt32(value) : 0;
            CheckedListBox list = new CheckedListBox { CheckOnClick = true };
            foreach (object flag in Enum.GetValues(type))
            {
                int bits = Convert.ToInt32(flag);
                if (bits != 0)
                    list.Items.Add(flag, (current & bits) == bits);
            }
            using (EditorDialog dialog = new EditorDialog(caption, list, new Size(320, 240)))
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return null;
                return Enum.ToObject(type, list.CheckedItems.Cast<object>().Aggregate(0, (bits, flag) => bits | Convert.ToInt32(flag)));
            }
        }
    }

    /// <summary>
    /// The services that a UITypeEditor (the collection editor) needs to show its dialog; Result
    /// is how the dialog closed.
    /// </summary>
    internal class EditorService : IServiceProvider, IWindowsFormsEditorService
    {
        public DialogResult Result { get; private set; }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(IWindowsFormsEditorService) ? this : null;
        }

        public DialogResult ShowDialog(Form dialog)
        {
            return Result = dialog.ShowDialog();
        }

        public void DropDownControl(Control control)
        {
        }

        public void CloseDropDown()
        {
        }
    }
}
