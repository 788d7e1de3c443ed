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
            : base("Job Settings", new PropertyGrid { SelectedObject = Properties.Settings.Default }, new Size(480, 560))
        {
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
