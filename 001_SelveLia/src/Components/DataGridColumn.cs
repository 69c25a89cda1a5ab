using System.Windows.Forms;
using System.ComponentModel;


namespace SelveLia.Components
{
    /// <summary>
    /// 自定义列类型
    /// </summary>
    public partial class DataGridColumn : DataGridViewColumn
    {
        /// <summary>
        /// Browsable(true) shows this string in the designer's property grid.
        /// </summary>
        [Browsable(true)]
        public string DataSource { get; set; }

        /// <summary>
        /// The base copies only the DataGridViewColumn members, so DataSource and DateFields are
        /// copied here.
        /// </summary>
        public override object Clone()
        {
            DataGridColumn column = (DataGridColumn)base.Clone();
            column.DataSource = this.DataSource;
            column.DateFields = this.DateFields;
            return column;
        }
    }
}
