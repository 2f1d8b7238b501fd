using System.Data;
using GalneVan.Tools.SysMVPCommon;

namespace GalneVan.Widgets.SysMessagingPreviewList
{
    /// <summary>
    /// The list of tasks, over the table that UserInput builds for "TasksViewUserControl".
    /// </summary>
    [NavigationInfo("TasksViewUserControl", "ListPanel")]
    public class TasksViewUserControl : SysItemsViewUserControl
    {
        public delegate void GetTaskObject(object p_TaskId);

        /// <summary>
        /// A row was selected; carries the row's tag.
        /// </summary>
        public event GetTaskObject eGetTaskObject;

        public TasksViewUserControl(DataTable p_DataTable)
            : base(p_DataTable)
        {
        }

        public void UpdateTasksViewUserCtrl()
        {
            UpdateView();
        }

        public void ClearTasksViewUserCtrl()
        {
            ClearView();
        }

        protected override void RaiseGetObject(object p_Tag)
        {
            if (eGetTaskObject != null)
                eGetTaskObject(p_Tag);
        }
    }
}
