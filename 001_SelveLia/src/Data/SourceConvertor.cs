/*
 * Property-grid editor that shows a drop-down list of the names of every DataSource in the design
 * container.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace SelveLia.Data
{
    public class SourceConvertor : UITypeEditor
    {
        public SourceConvertor() { }

        /// <summary>
        /// 创建更改数据的界面
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The list is offered only when a provider is present and the edited object is a
            // DataSourceJoinKey. Otherwise the base editor handles the call.
            if (provider != null && context.Instance is DataSourceJoinKey)
            {
                IWindowsFormsEditorService svc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                if (svc != null)
                {
                    ListBox listBox = new ListBox();
                    List<DataSource> list = new List<DataSource>();
                    // Collects the DataSources of every DataSourceCollection in the container, so
                    // sources from several collections appear in one list.
                    foreach (IComponent component in context.Container.Components)
                    {
                        if (component is DataSourceCollection)
                            list.AddRange(((DataSourceCollection)component).DataSources);
                    }
                    foreach (DataSource dataSource in list) {
                        listBox.Items.Add(dataSource.DataSourceName);
                    }
                    // Blocks until the drop-down closes.
                    svc.DropDownControl(listBox);
                    // The selected DataSourceName string becomes the new value. If nothing was
                    // picked, the old value is kept.
                    if (listBox.SelectedItem != null)
                    {
                        return listBox.SelectedItem;
                    }
                    else { return value; }
                }
            }

            return base.EditValue(context, provider, value);
        }


        /// <summary>
        /// DropDown makes the property grid show an arrow button that opens the list built in
        /// EditValue.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
    }
}
