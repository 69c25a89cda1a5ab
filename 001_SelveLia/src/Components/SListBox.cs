/*
 * A list box that draws its own border colour when the border style is FixedSingle, and carries a
 * display index, a table name and a field name for data binding.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SelveLia.Components
{
    public class SListBox : ListBox, IControlBase
    {
        public SListBox()
        {
            // DarkGray is the border colour until a caller sets another one.
            BorderColor = Color.DarkGray;
        }

        public Color BorderColor { get; set; }

        protected override void WndProc(ref Message m)
        {
            // The base paint runs first so that the border is drawn on top of it.
            base.WndProc(ref m);
            if (m.Msg == Win32Helper.WM_PAINT && this.BorderStyle == BorderStyle.FixedSingle)
            {
                Win32Helper.ResetBorderColor(m, this, 1, this.BorderColor);
            }
        }


        private int displayIndex;
        public int DisplayIndex {
            get { return displayIndex; }
            set { displayIndex = value; }
        }


        private string dataSourceTable;
        public string DataSourceTable {
            get { return dataSourceTable; }
            set { dataSourceTable = value; }
        }

        private string fieldName;
        public string FieldName {
            get { return fieldName; }
            set { fieldName = value; }
        }

    }
}
