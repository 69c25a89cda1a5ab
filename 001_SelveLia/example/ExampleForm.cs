using System.Data;
using System.Windows.Forms;
using SelveLia.Components;

namespace SelveLia.Example
{
    /// <summary>
    /// A SelveLia DataGrid bound to a small table (Ctrl+G shows the filter row), with a combo-box
    /// column whose "View details" menu item opens a SelveLia form, an STextBox and an SListBox.
    /// </summary>
    public class ExampleForm : Form
    {
        private SelveLia.Components.DataGrid grid;
        private DataGridViewComboBoxColumn colCity;
        private SelveLia.Components.ContextMenu gridMenu;
        private STextBox textBox;
        private SListBox listBox;

        private void InitializeComponent()
        {
            this.grid = new SelveLia.Components.DataGrid();
            this.colCity = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.gridMenu = new SelveLia.Components.ContextMenu();
            this.textBox = new SelveLia.Components.STextBox();
            this.listBox = new SelveLia.Components.SListBox();
            this.SuspendLayout();
            this.grid.AllowUserToAddRows = false;
            this.grid.AutoGenerateColumns = false;
            this.grid.ContextMenuStrip = this.gridMenu;
            this.grid.Location = new System.Drawing.Point(12, 12);
            this.grid.Name = "grid";
            this.grid.ShowRowIndex = true;
            this.grid.Size = new System.Drawing.Size(460, 220);
            this.grid.Columns.Add("Id", "Id");
            this.grid.Columns.Add("Name", "Name");
            this.colCity.DataPropertyName = "City";
            this.colCity.HeaderText = "City";
            this.colCity.Items.AddRange(new object[] { "Oslo", "Lima", "Kyoto" });
            this.colCity.Name = "City";
            this.colCity.Tag = "SelveLia.Components.FormBase";
            this.grid.Columns.Add(this.colCity);
            this.grid.Columns["Id"].DataPropertyName = "Id";
            this.grid.Columns["Name"].DataPropertyName = "Name";
            this.textBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox.Location = new System.Drawing.Point(12, 244);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(200, 20);
            this.textBox.Text = "Ctrl+G shows the filter row";
            this.listBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listBox.Items.AddRange(new object[] { "Contains", "Starts with", "More than" });
            this.listBox.Location = new System.Drawing.Point(222, 244);
            this.listBox.Name = "listBox";
            this.listBox.Size = new System.Drawing.Size(250, 56);
            this.ClientSize = new System.Drawing.Size(484, 312);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.listBox);
            this.Name = "ExampleForm";
            this.Text = "SelveLia example";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public ExampleForm()
        {
            this.InitializeComponent();
            DataTable table = new DataTable("People");
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("City", typeof(string));
            table.Rows.Add(1, "Anna", "Oslo");
            table.Rows.Add(2, "Bruno", "Lima");
            table.Rows.Add(3, "Akiko", "Kyoto");
            table.Rows.Add(4, "Arne", "Oslo");
            this.grid.DataSource = table;
        }
    }
}
