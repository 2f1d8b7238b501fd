using System.Data;
using System.Reflection;
using System.Windows.Forms;
using GalneVan.Widgets.SysMessagingPreviewList;
using Xunit;

namespace Tests.Controls
{
    public class ItemListTests
    {
        private static DataTable UserInputTable(string p_strView)
        {
            MethodInfo l_GetDataTable = typeof(MailsViewUserControl).Assembly
                .GetType("RalneLio.Tools.OutlookComponent.UserInput")
                .GetMethod("GetDataTable", BindingFlags.Static | BindingFlags.NonPublic);
            return (DataTable)l_GetDataTable.Invoke(null, new object[] { p_strView });
        }

        /// <summary>
        /// The mail list over UserInput's table, filled the way ViewManager fills it: a box checked
        /// in the grid comes back checked from GetCurrentDataTable, which export reads, and
        /// selecting a row hands on its tag.
        /// </summary>
        [Fact]
        public void MailsList_GivesBackTheRowCheckedInTheGrid()
        {
            DataTable l_Table = UserInputTable("MailsViewUserControl");
            foreach (string l_strSubject in new[] { "first", "second" })
            {
                DataRow l_Row = l_Table.NewRow();
                l_Row["Select All"] = false;
                l_Row["Subject"] = l_strSubject;
                l_Row["Tag"] = l_strSubject + ".eml";
                l_Row["Type"] = "Mail";
                l_Table.Rows.Add(l_Row);
            }
            MailsViewUserControl l_List = new MailsViewUserControl(UserInputTable("MailsViewUserControl"));
            object l_Selected = null;
            l_List.eGetMailObject += p_Tag => l_Selected = p_Tag;
            using (Form l_Form = new Form())
            {
                l_List.Dock = DockStyle.Fill;
                l_Form.Controls.Add(l_List);
                l_Form.Show();
                l_List.ClearMailsViewUserCtrl();
                l_List.AssignDataTable(l_Table);
                l_List.UpdateMailsViewUserCtrl();
                Application.DoEvents();

                DataGridView l_Grid = (DataGridView)l_List.Controls[0];
                Assert.Equal(2, l_Grid.Rows.Count);
                Assert.False(l_Grid.Columns["Tag"].Visible);
                l_Grid.CurrentCell = l_Grid.Rows[1].Cells["Subject"];
                l_Grid.Rows[1].Cells["Select All"].Value = true;
                Application.DoEvents();

                DataRow[] l_Checked = l_List.GetCurrentDataTable().Select("[Select All] = true");
                Assert.Single(l_Checked);
                Assert.Equal("second", l_Checked[0]["Subject"]);
                Assert.Equal("second.eml", l_Selected);
            }
        }
    }
}
