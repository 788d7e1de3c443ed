using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
    /// <summary>
    /// The dialog of the designer's settings. It edits the settings themselves: the caller saves
    /// them on OK and reloads them on Cancel.
    /// </summary>
    internal class JobSettings : EditorDialog
    {
        public JobSettings()
            : this(new PropertyGrid { SelectedObject = Properties.Settings.Default })
        {
        }

        JobSettings(PropertyGrid grid)
            : base("Job Settings", grid, new Size(480, 560))
        {
            // A password (shown masked) is stored encrypted as it is typed: Job decrypts the stored one.
            grid.PropertyValueChanged += (sender, e) =>
            {
                string password = e.ChangedItem.Value as string;
                if (e.ChangedItem.PropertyDescriptor.Attributes.Contains(PasswordPropertyTextAttribute.Yes) && !string.IsNullOrEmpty(password))
                    e.ChangedItem.PropertyDescriptor.SetValue(grid.SelectedObject, PasswordConverter.Encrypt(password));
            };
        }

        /// <summary>
        /// Saves the settings.
        /// </summary>
        public static void Save()
        {
            Properties.Settings.Default.Save();
        }
    }
}
