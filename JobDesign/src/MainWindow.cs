/*
 * Runs a WPF application whose window puts a toolbar above three columns: the toolbox of job item
 * types, the current job's designer view and its property inspector. Every toolbar button is built
 * by Command, so any exception from a command is shown in a message box and the current job stays.
 * Display swaps the current job and moves the StateChanged handler to it. JobStateChanged then
 * enables Execute only for a VALID job and Cancel only while it is VALID_REFRESH.
 */
using System;
using System.Activities.Presentation.Toolbox;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
    /// <summary>
    /// The designer program's window: the toolbox of the job items, the current job's designer and
    /// its property inspector, and the commands on the job.
    /// </summary>
    internal class MainWindow : Window
    {
        readonly ContentControl view = new ContentControl();
        readonly ContentControl inspector = new ContentControl();
        readonly Button execute;
        readonly Button cancel;
        /// <summary>
        /// The constructor ends with Display(Job.New()), so this is set before any button can be
        /// clicked.
        /// </summary>
        Job job;

        /// <summary>
        /// WPF needs its UI thread to be single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            new Application().Run(new MainWindow());
        }

        MainWindow()
        {
            Title = "Job Designer";
            Width = 1024;
            Height = 720;
            ToolBar toolbar = new ToolBar();
            toolbar.Items.Add(Command("New", () => Display(Job.New())));
            toolbar.Items.Add(Command("Open", Open));
            toolbar.Items.Add(Command("Save", Save));
            toolbar.Items.Add(Command("Settings", Job.Settings));
            // The lambdas read the job field when clicked, so they act on whichever job Display
            // last set, not the one present when the button was made.
            toolbar.Items.Add(execute = Command("Execute", () => job.Execute()));
            toolbar.Items.Add(cancel = Command("Cancel", () => job.Cancel()));
            ToolboxCategory category = new ToolboxCategory("Job Items");
            // Distinct gives each type one toolbox entry even when several keys of JobItems map to
            // it; sorting by type name fixes the order.
            foreach (Type type in Job.JobItems.Values.Distinct().OrderBy(type => type.Name))
                category.Add(new ToolboxItemWrapper(type));
            ToolboxControl toolbox = new ToolboxControl();
            toolbox.Categories.Add(category);
            Grid grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(200) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(300) });
            // The toolbox stays in column 0 by default; the designer takes whatever width the
            // fixed 200 and 300 columns leave.
            Grid.SetColumn(view, 1);
            Grid.SetColumn(inspector, 2);
            grid.Children.Add(toolbox);
            grid.Children.Add(view);
            grid.Children.Add(inspector);
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(toolbar, Dock.Top);
            panel.Children.Add(toolbar);
            panel.Children.Add(grid);
            Content = panel;
            Display(Job.New());
        }

        /// <summary>
        /// A toolbar button for the command; what the command throws (a job file that does not
        /// load, say) is shown, and the current job stays.
        /// </summary>
        Button Command(string text, Action action)
        {
            Button button = new Button { Content = text };
            button.Click += delegate
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    MessageBox.Show(this, e.Message, text, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            };
            return button;
        }

        void Display(Job next)
        {
            // Without unhooking, the previous job would still call JobStateChanged and keep a
            // reference to this window.
            if (job != null)
                job.StateChanged -= JobStateChanged;
            job = next;
            job.StateChanged += JobStateChanged;
            view.Content = job.WorkflowDesigner.View;
            inspector.Content = job.WorkflowDesigner.PropertyInspectorView;
            // Called directly so the buttons match the new job at once, not only at its next state
            // change.
            JobStateChanged(job.JobState);
        }

        void JobStateChanged(JOBSTATE state)
        {
            // Validation may change the state on another thread.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                execute.IsEnabled = job.JobState == JOBSTATE.VALID;
                cancel.IsEnabled = job.JobState == JOBSTATE.VALID_REFRESH;
            }));
        }

        void Open()
        {
            OpenFileDialog dialog = new OpenFileDialog { Filter = "Jobs (*.xaml;*.xml;*.xwf)|*.xaml;*.xml;*.xwf|Saved jobs (*.xaml)|*.xaml|Job files (*.xml)|*.xml|Engine workflows (*.xwf)|*.xwf" };
            if (dialog.ShowDialog(this) != true)
                return;
            string extension = Path.GetExtension(dialog.FileName).ToLowerInvariant();
            // The extension is lowercased, so "A.XWF" gives ".xwf" and LoadXWF; ".xml" goes to
            // LoadXML, and anything else, ".xaml" included, to LoadJob.
            Display(extension == ".xml" ? Job.LoadXML(dialog.FileName) : extension == ".xwf" ? Job.LoadXWF(dialog.FileName) : Job.LoadJob(dialog.FileName));
        }

        void Save()
        {
            // The job's DisplayName is offered as the file name; cancelling the dialog saves
            // nothing.
            SaveFileDialog dialog = new SaveFileDialog { Filter = "Saved jobs (*.xaml)|*.xaml", FileName = job.DisplayName };
            if (dialog.ShowDialog(this) == true)
                job.SaveJob(dialog.FileName);
        }
    }
}
