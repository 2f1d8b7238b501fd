using System.Data;
using GalneVan.Tools.SysMVPCommon;

namespace GalneVan.Widgets.SysMessagingPreviewList
{
    /// <summary>
    /// The list of calendar items, over the table that UserInput builds for "CalendarsViewUserControl".
    /// </summary>
    [NavigationInfo("CalendarsViewUserControl", "ListPanel")]
    public class CalendarsViewUserControl : SysItemsViewUserControl
    {
        public delegate void GetCalendarObject(object p_CalendarId);

        /// <summary>
        /// A row was selected; carries the row's tag.
        /// </summary>
        public event GetCalendarObject eGetCalendarObject;

        public CalendarsViewUserControl(DataTable p_DataTable)
            : base(p_DataTable)
        {
        }

        public void UpdateCalendarsViewUserCtrl()
        {
            UpdateView();
        }

        public void ClearCalendarViewUserCtrl()
        {
            ClearView();
        }

        protected override void RaiseGetObject(object p_Tag)
        {
            if (eGetCalendarObject != null)
                eGetCalendarObject(p_Tag);
        }
    }
}
