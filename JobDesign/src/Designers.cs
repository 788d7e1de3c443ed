using System.Activities.Presentation;
using System.Windows.Data;

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
    /// <summary>
    /// The designer of a job: its items one below the other, where job items are dropped.
    /// </summary>
    public class JobSequenceDesigner : ActivityDesigner
    {
        public JobSequenceDesigner()
        {
            WorkflowItemsPresenter presenter = new WorkflowItemsPresenter { HintText = "Drop job items here" };
            presenter.SetBinding(WorkflowItemsPresenter.ItemsProperty, new Binding("ModelItem.Activities") { Source = this });
            Content = presenter;
        }
    }

    /// <summary>
    /// The designer of a job item: its name, its properties being edited in the property grid.
    /// </summary>
    public class DynamicJobItemDesigner : ActivityDesigner
    {
    }
}
