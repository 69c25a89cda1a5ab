using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using SelveLia.Data;

namespace SelveLia.Components
{
    /// <summary>
    /// Design-time dialog for a DataGridColumn: lists the DataSourceCollection components of the
    /// designer host, the data sources of the chosen one and the fields of the chosen source.
    /// </summary>
    public class DataGridColumnDesignForm : Form
    {
        private ListBox lstCollections;
        private ListBox lstSources;
        private ListBox lstFields;
        private Button btnOK;
        private Button btnCancel;

        private void InitializeComponent()
        {
            this.lstCollections = new System.Windows.Forms.ListBox();
            this.lstSources = new System.Windows.Forms.ListBox();
            this.lstFields = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lstCollections.DisplayMember = "Name";
            this.lstCollections.Location = new System.Drawing.Point(12, 12);
            this.lstCollections.Size = new System.Drawing.Size(150, 200);
            this.lstCollections.SelectedIndexChanged += new System.EventHandler(this.lstCollections_SelectedIndexChanged);
            this.lstSources.DisplayMember = "DataSourceName";
            this.lstSources.Location = new System.Drawing.Point(168, 12);
            this.lstSources.Size = new System.Drawing.Size(150, 200);
            this.lstSources.SelectedIndexChanged += new System.EventHandler(this.lstSources_SelectedIndexChanged);
            this.lstFields.DisplayMember = "FieldName";
            this.lstFields.Location = new System.Drawing.Point(324, 12);
            this.lstFields.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstFields.Size = new System.Drawing.Size(150, 200);
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(318, 222);
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(399, 222);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(486, 257);
            this.Controls.Add(this.lstCollections);
            this.Controls.Add(this.lstSources);
            this.Controls.Add(this.lstFields);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataGridColumnDesignForm";
            this.Text = "Data source";
            this.ResumeLayout(false);
        }

        public DataGridColumnDesignForm(DataGridView dataGridView, IDesignerHost host)
        {
            this.InitializeComponent();
            foreach (IComponent component in host.Container.Components)
            {
                if (component is DataSourceCollection && component.Site != null)
                {
                    this.lstCollections.Items.Add(component.Site);
                }
            }
        }

        /// <summary>
        /// The site of the chosen collection, whose Name is its name on the design surface.
        /// </summary>
        public ISite DataSource
        {
            get { return this.lstCollections.SelectedItem as ISite; }
        }

        public string getTableInfo()
        {
            DataSource source = this.lstSources.SelectedItem as DataSource;
            return source == null ? "" : source.TableName;
        }

        public string getFieldInfo()
        {
            List<string> fields = new List<string>();
            foreach (DataField field in this.lstFields.SelectedItems)
            {
                fields.Add(field.FieldName);
            }
            return string.Join(",", fields.ToArray());
        }

        private void lstCollections_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.lstSources.Items.Clear();
            this.lstFields.Items.Clear();
            if (this.DataSource != null)
            {
                foreach (DataSource source in ((DataSourceCollection)this.DataSource.Component).DataSources)
                {
                    this.lstSources.Items.Add(source);
                }
            }
        }

        private void lstSources_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.lstFields.Items.Clear();
            DataSource source = this.lstSources.SelectedItem as DataSource;
            if (source != null && source.MaFields != null)
            {
                this.lstFields.Items.AddRange(source.MaFields);
            }
        }
    }
}
