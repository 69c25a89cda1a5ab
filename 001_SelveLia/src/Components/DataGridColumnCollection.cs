using System;
using System.Collections.Generic;
using System.ComponentModel.Design;

using System.Drawing.Design;
using System.CodeDom;
using System.Windows.Forms;

namespace SelveLia.Components
{
    /// <summary>
    /// Column collection that creates DataGridColumn instances when columns are added by name.
    /// </summary>
    public class DataGridColumnCollection : DataGridViewColumnCollection
    {


        public DataGridColumnCollection(DataGridView dataGridView)
            : base(dataGridView)
        {
        }

        //
        // 摘要:
        //     System.Windows.Forms.DataGridViewColumnCollection 中添加列。
        //
        // 参数:
        //   dataGridViewColumn:
        //     要添加的 System.Windows.Forms.DataGridViewColumn。
        //
        // 返回结果:
        //     该集合中新列的从零开始的索引。
        //
        // 异常:
        //   System.ArgumentNullException:
        //     dataGridViewColumn 为 null。
        //
        //   System.ArgumentException:
        //     dataGridViewColumn 表示共享列，但该列不是共享列。可以创建共享列的实例并将其添加到 System.Windows.Forms.DataGridView 及其行。  
        //
        //   System.ArgumentException:
        //     dataGridViewColumn 已在正在添加该列的 System.Windows.Forms.DataGridView 中。  
        //
        //   System.ArgumentException:
        //     dataGridViewColumn 已添加到某一 System.Windows.Forms.DataGridView。  
        //
        //   System.ArgumentException:
        //     dataGridViewColumn 的 System.Windows.Forms.DataGridViewColumn.CellTemplate 属性未设置，且不支持编辑。
        //
        //   System.ArgumentException:
        //     dataGridViewColumn 的 System.Windows.Forms.DataGridViewColumn.CellTemplate 属性设置为一种不可实例化的类型。
        public int Add(DataGridColumn dataGridViewColumn)
        {
            // Overload that accepts only DataGridColumn instances; the base Add does the
            // validation.
            return base.Add(dataGridViewColumn);
        }

        //
        // 摘要:
        //     将具有指定名称和标题的列添加到 System.Windows.Forms.DataGridViewColumnCollection 中。
        //
        // 参数:
        //   columnName:
        //     列的名称。
        //
        //   headerText:
        //     System.String，“标题”单元格中显示的文本。
        //
        // 返回结果:
        //     新添加的列的从零开始的索引。
        public override int Add(string columnName, string headerText)
        {
            // Builds a DataGridColumn instead of a plain column, so every column added by name has
            // this type.
            DataGridColumn col = new DataGridColumn();
            col.Name = columnName;
            col.HeaderText = headerText;
            return base.Add(col);
        }
        //
        // 摘要:
        //     将所提供的列添加到 System.Windows.Forms.DataGridViewColumnCollection 中。
        //
        // 参数:
        //   dataGridViewColumns:
        //     要添加的列的数组。
        //
        // 异常:
        //   System.InvalidOperationException:
        //     System.Windows.Forms.DataGridViewColumn.DataGridViewElement.DataGridView 属性不为
        //     null。 -或-System.Windows.Forms.DataGridViewColumn.DataGridViewElement.DataGridView
        //     属性为 System.Windows.Forms.DataGridView.VirtualMode 为 true 的 System.Windows.Forms.DataGridView，且
        //     System.Windows.Forms.DataGridView.RowCount 大于零。  
        //
        //   System.ArgumentException:
        //     dataGridViewColumns 中的某一列表示共享列，但该列不是共享列。可以创建共享列的实例并将其添加到 System.Windows.Forms.DataGridView
        //     及其行。  
        //
        //   System.ArgumentException:
        //     已将 dataGridViewColumns 中的某一列添加到某一 System.Windows.Forms.DataGridView。  
        //
        //   System.ArgumentException:
        //     dataGridViewColumns 中的某一列的 System.Windows.Forms.DataGridViewColumn.CellTemplate
        //     属性未设置，且不支持编辑。
        //
        //   System.ArgumentException:
        //     dataGridViewColumns 中的某一列的 System.Windows.Forms.DataGridViewColumn.CellTemplate
        //     属性设置为一种不可实例化的类型。
        public override void AddRange(params DataGridViewColumn[] dataGridViewColumns)
        {
            // Passes straight to the base; the array may mix any DataGridViewColumn types.
            base.AddRange(dataGridViewColumns);
        }
    }
}
