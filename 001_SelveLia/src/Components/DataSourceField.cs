using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace SelveLia.Components
{
    /// <summary>
    /// Editor of DataGridColumn.DateFields: picks a source, its table and fields in
    /// DataGridColumnDesignForm and stores them as "source,table,fields".
    /// </summary>
    public class DataSourceField : UITypeEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (provider != null && context != null && context.Instance is DataGridColumn)
            {
                IWindowsFormsEditorService svc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                IDesignerHost host = (IDesignerHost)provider.GetService(typeof(IDesignerHost));
                if (svc != null && host != null)
                {
                    using (DataGridColumnDesignForm form = new DataGridColumnDesignForm(((DataGridColumn)context.Instance).DataGridView, host))
                    {
                        if (svc.ShowDialog(form) == DialogResult.OK && form.DataSource != null)
                        {
                            return form.DataSource.Name + "," + form.getTableInfo() + "," + form.getFieldInfo();
                        }
                    }
                }
            }
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
}
