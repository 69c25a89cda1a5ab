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
    }
}
