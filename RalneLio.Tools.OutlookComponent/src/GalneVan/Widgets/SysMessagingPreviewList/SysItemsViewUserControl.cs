using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GalneVan.Tools.SysMVPCommon;

namespace GalneVan.Widgets.SysMessagingPreviewList
{
    /// <summary>
    /// The grid shared by the item lists: it shows the DataTable built for the list, with its
    /// "Select All" column as check boxes and a check box in that column's header. Columns whose
    /// "Hidden" extended property is true are not shown.
    /// </summary>
    public abstract class SysItemsViewUserControl : UserControl, IView
    {
        public delegate void del_RightClick(object p_ItemId, int p_RowIndex, int p_ColumnIndex);
        public delegate void del_TopCkBoxChecked(bool p_Checked);

        /// <summary>
        /// A row was right-clicked; carries the row's tag and the clicked cell.
        /// </summary>
        public event del_RightClick evt_RightClick;

        /// <summary>
        /// The user checked or unchecked the header box.
        /// </summary>
        public event del_TopCkBoxChecked evt_TopCkBoxChecked;

        protected const string SELECT_ALL = "Select All";
        protected const string TAG = "Tag";

        private readonly DataGridView m_Grid;
        private readonly CheckBox m_HeaderCkBox;
        private DataTable m_DataTable;
        private bool? m_StoredCkValue = null;
        private bool m_blnBinding = false;

        protected SysItemsViewUserControl(DataTable p_DataTable)
        {
            m_Grid = new DataGridView();
            m_Grid.Dock = DockStyle.Fill;
            m_Grid.AutoGenerateColumns = false;
            m_Grid.AllowUserToAddRows = false;
            m_Grid.AllowUserToDeleteRows = false;
            m_Grid.RowHeadersVisible = false;
            m_Grid.MultiSelect = false;
            m_Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            m_Grid.BackgroundColor = SystemColors.Window;
            m_Grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            m_Grid.SelectionChanged += new EventHandler(m_Grid_SelectionChanged);
            m_Grid.CellMouseClick += new DataGridViewCellMouseEventHandler(m_Grid_CellMouseClick);
            m_Grid.CurrentCellDirtyStateChanged += new EventHandler(m_Grid_CurrentCellDirtyStateChanged);
            m_Grid.CellFormatting += new DataGridViewCellFormattingEventHandler(m_Grid_CellFormatting);
            m_Grid.ColumnWidthChanged += delegate { PlaceHeaderCkBox(); };
            m_Grid.Scroll += delegate { PlaceHeaderCkBox(); };
            m_Grid.SizeChanged += delegate { PlaceHeaderCkBox(); };

            m_HeaderCkBox = new CheckBox();
            m_HeaderCkBox.Size = new Size(14, 14);
            m_HeaderCkBox.BackColor = Color.Transparent;
            m_HeaderCkBox.Click += new EventHandler(m_HeaderCkBox_Click);
            m_Grid.Controls.Add(m_HeaderCkBox);

            Controls.Add(m_Grid);
            AssignDataTable(p_DataTable);
        }

        /// <summary>
        /// Raises the list's own eGet...Object event with a selected row's tag.
        /// </summary>
        protected abstract void RaiseGetObject(object p_Tag);

        /// <summary>
        /// Shows the table. A value kept by StoreCkBoxValue is put into every row's "Select All"
        /// and the header box, once.
        /// </summary>
        public void AssignDataTable(DataTable p_DataTable)
        {
            RunOnUi(delegate
            {
                m_DataTable = p_DataTable;
                if (m_StoredCkValue.HasValue && m_DataTable != null)
                {
                    SetAllRows(m_StoredCkValue.Value);
                    m_HeaderCkBox.Checked = m_StoredCkValue.Value;
                    m_StoredCkValue = null;
                }
                Bind();
            });
        }

        /// <summary>
        /// Keeps a check value for the rows of the next table assigned.
        /// </summary>
        public void StoreCkBoxValue(bool p_Checked)
        {
            m_StoredCkValue = p_Checked;
        }

        /// <summary>
        /// Checks or unchecks the header box and every row, without raising evt_TopCkBoxChecked.
        /// </summary>
        public void CheckCkBox(bool p_Checked)
        {
            RunOnUi(delegate
            {
                m_HeaderCkBox.Checked = p_Checked;
                SetAllRows(p_Checked);
            });
        }

        /// <summary>
        /// The table shown, with every check made in the grid written into it.
        /// </summary>
        public DataTable GetCurrentDataTable()
        {
            RunOnUi(CommitEdits);
            return m_DataTable;
        }

        /// <summary>
        /// Redraws the rows from the table, so rows added to it since it was assigned show.
        /// </summary>
        protected void UpdateView()
        {
            RunOnUi(delegate
            {
                if (m_DataTable != null && m_Grid.BindingContext != null)
                    ((CurrencyManager)m_Grid.BindingContext[m_DataTable]).Refresh();
                PlaceHeaderCkBox();
            });
        }

        /// <summary>
        /// Empties the grid; the columns stay. The table assigned before is left as it is.
        /// </summary>
        protected void ClearView()
        {
            RunOnUi(delegate
            {
                if (m_DataTable != null)
                    m_DataTable = m_DataTable.Clone();
                m_HeaderCkBox.Checked = false;
                Bind();
            });
        }

        private void Bind()
        {
            m_blnBinding = true;
            try
            {
                m_Grid.DataSource = null;
                m_Grid.Columns.Clear();
                if (m_DataTable != null)
                {
                    foreach (DataColumn l_DataCol in m_DataTable.Columns)
                        m_Grid.Columns.Add(CreateColumn(l_DataCol));
                }
                m_Grid.DataSource = m_DataTable;
                m_Grid.ClearSelection();
            }
            finally
            {
                m_blnBinding = false;
            }
            PlaceHeaderCkBox();
        }

        /// <summary>
        /// One grid column per table column: check boxes for "Select All", images for bitmaps,
        /// text for the rest; only "Select All" can be edited.
        /// </summary>
        private static readonly Bitmap m_EmptyImage = new Bitmap(1, 1);

        private static DataGridViewColumn CreateColumn(DataColumn p_DataCol)
        {
            DataGridViewColumn l_Col;
            if (p_DataCol.DataType == typeof(bool))
                l_Col = new DataGridViewCheckBoxColumn();
            else if (typeof(Image).IsAssignableFrom(p_DataCol.DataType))
                l_Col = new DataGridViewImageColumn();
            else
                l_Col = new DataGridViewTextBoxColumn();
            l_Col.Name = p_DataCol.ColumnName;
            l_Col.DataPropertyName = p_DataCol.ColumnName;
            l_Col.HeaderText = p_DataCol.ColumnName;
            l_Col.Visible = !(p_DataCol.ExtendedProperties["Hidden"] is bool && (bool)p_DataCol.ExtendedProperties["Hidden"]);
            l_Col.ReadOnly = p_DataCol.ColumnName != SELECT_ALL;
            if (!(l_Col is DataGridViewTextBoxColumn))
            {
                l_Col.HeaderText = "";
                l_Col.DefaultCellStyle.NullValue = m_EmptyImage;
                l_Col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                l_Col.Width = 24;
            }
            return l_Col;
        }

        private void SetAllRows(bool p_Checked)
        {
            CommitEdits();
            if (m_DataTable == null || !m_DataTable.Columns.Contains(SELECT_ALL))
                return;
            foreach (DataRow l_Row in m_DataTable.Rows)
                l_Row[SELECT_ALL] = p_Checked;
        }

        private void CommitEdits()
        {
            m_Grid.EndEdit();
            if (m_DataTable != null && m_Grid.BindingContext != null)
                m_Grid.BindingContext[m_DataTable].EndCurrentEdit();
        }

        /// <summary>
        /// Puts the header box in the middle of the "Select All" column's header.
        /// </summary>
        private void PlaceHeaderCkBox()
        {
            DataGridViewColumn l_Col = null;
            foreach (DataGridViewColumn l_Each in m_Grid.Columns)
            {
                if (l_Each.DataPropertyName == SELECT_ALL)
                    l_Col = l_Each;
            }
            if (l_Col == null || !l_Col.Visible || !m_Grid.ColumnHeadersVisible)
            {
                m_HeaderCkBox.Visible = false;
                return;
            }
            Rectangle l_Rect = m_Grid.GetCellDisplayRectangle(l_Col.Index, -1, true);
            m_HeaderCkBox.Location = new Point(l_Rect.X + (l_Rect.Width - m_HeaderCkBox.Width) / 2,
                                               l_Rect.Y + (l_Rect.Height - m_HeaderCkBox.Height) / 2);
            m_HeaderCkBox.Visible = l_Rect.Width > 0;
        }

        private void m_HeaderCkBox_Click(object sender, EventArgs e)
        {
            SetAllRows(m_HeaderCkBox.Checked);
            if (evt_TopCkBoxChecked != null)
                evt_TopCkBoxChecked(m_HeaderCkBox.Checked);
        }

        private void m_Grid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A click on a check box cell goes into the row at once, not when the cell is left.
            if (m_Grid.IsCurrentCellDirty && m_Grid.CurrentCell is DataGridViewCheckBoxCell)
                m_Grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void m_Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // An empty image cell (no attachment) shows nothing.
            if (e.Value == DBNull.Value && m_Grid.Columns[e.ColumnIndex] is DataGridViewImageColumn)
            {
                e.Value = m_EmptyImage;
                e.FormattingApplied = true;
            }
        }

        private void m_Grid_SelectionChanged(object sender, EventArgs e)
        {
            if (m_blnBinding || m_Grid.SelectedRows.Count == 0)
                return;
            RaiseGetObject(GetRowTag(m_Grid.SelectedRows[0]));
        }

        private void m_Grid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && evt_RightClick != null)
                evt_RightClick(GetRowTag(m_Grid.Rows[e.RowIndex]), e.RowIndex, e.ColumnIndex);
        }

        private object GetRowTag(DataGridViewRow p_Row)
        {
            DataRowView l_View = p_Row.DataBoundItem as DataRowView;
            if (l_View == null || !l_View.Row.Table.Columns.Contains(TAG) || l_View[TAG] == DBNull.Value)
                return null;
            return l_View[TAG];
        }

        /// <summary>
        /// Runs on the control's own thread; the lists are filled from scan threads too.
        /// </summary>
        private void RunOnUi(Action p_Action)
        {
            if (InvokeRequired)
                Invoke(p_Action);
            else
                p_Action();
        }
    }
}
