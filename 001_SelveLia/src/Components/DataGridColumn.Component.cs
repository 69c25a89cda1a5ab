/*
 * Declares a grid column that also acts as a designer component: it uses text box cells, stores a
 * comma-separated field reference in DateFields, and raises Disposed when disposed through its own
 * Dispose. initComponent is the entry point. It fills an empty DateFields from a design dialog
 * when a designer site is present, then keeps the value only if it holds a comma, a data source is
 * found and a site is given.
 */
using System;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;

using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel.Design.Data;
using SelveLia.Data;

namespace SelveLia.Components
{
    public partial class DataGridColumn : DataGridViewColumn, IComponent
    {
        /// <summary>
        /// Text box cells serve as the cell template, so the column can be added to a grid without
        /// setting CellTemplate first.
        /// </summary>
        public DataGridColumn()
            : base(new DataGridViewTextBoxCell())
        {
        }

        /// <summary>
        /// After the design dialog this holds "source name,table info,field info"; initComponent
        /// resets any value without a comma to "".
        /// </summary>
        [Category("数据"), Description("数据网格列标题对应的数据表字段数据")]
        [Editor(typeof(DataSourceField), typeof(UITypeEditor))]
        public string DateFields { get; set; }



        /// <summary>
        /// 事件组件所属容器
        /// </summary>
        [DesignOnly(true), Browsable(false)]
        public ISite Site { get; set; }
        public event EventHandler Disposed;

        /// <summary>
        /// 释放组件
        /// </summary>
        public new void Dispose()
        {
            // Handlers run before the base dispose, while the column is still intact. Calls
            // through IDisposable or IComponent reach this method, because listing IComponent maps
            // the interface again; a call through a DataGridViewColumn reference runs only the
            // base Dispose.
            if (Disposed != null)
                Disposed(this, new EventArgs());
            base.Dispose();
        }

        //
        // 摘要:
        //     返回组件的显示内容。
        //
        // 返回结果:
        //     包含应显示名称的 System.String（如果存在）或 null（如果不存在）。
        public string DisplayName { get; set; }

        /// <summary>
        /// Run on an empty DateFields, the dialog is shown only when site is non-null, in design
        /// mode, and provides both the editor service and the designer host.
        /// </summary>
        public void initComponent(ISite site)
        {
            if (string.IsNullOrEmpty(DateFields))
            {
                // Outside design mode, or with no site, an empty value becomes "" and no dialog is
                // shown.
                if (site != null && site.DesignMode)
                {
                    IWindowsFormsEditorService wfs = (IWindowsFormsEditorService)site.GetService(typeof(IWindowsFormsEditorService));
                    if (wfs != null)
                    {
                        IDesignerHost host = (IDesignerHost)site.GetService(typeof(IDesignerHost));
                        if (host != null)
                        {
                            using (DataGridColumnDesignForm form = new DataGridColumnDesignForm(this.DataGridView, host))
                            {
                                // The form is disposed by the using block whatever the dialog
                                // result; only OK writes DateFields.
                                if (wfs.ShowDialog(form) == DialogResult.OK)
                                {
                                    DateFields = form.DataSource.Name + "," + form.getTableInfo() + "," + form.getFieldInfo();
                                }
                            }
                        }
                    }
                }
                else
                {
                    DateFields = "";
                }
            }


            // A null, empty or comma-free value ends up as "" in every branch.
            if (DateFields != null && !DateFields.Equals("") && DateFields.IndexOf(',') != -1)
            {
                DataSource tempSource = initDataSource();
                if (tempSource != null && site != null)
                {
                    string[] strs = DateFields.Split(',');

                }
                else
                {
                    this.DateFields = "";
                }
            }
            else
            {
                this.DateFields = "";
            }


        }

        /// <summary>
        /// 初始化数据字典
        /// </summary>
        /// <returns></returns>
        private DataSource initDataSource()
        {

            return null;
        }
    }
}
