/*
 * A TextBox that also implements IControlBase, storing display index, source table and field name
 * in plain fields. It redraws its border in a chosen color after each paint message.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

namespace SelveLia.Components
{
    public class STextBox : TextBox,IControlBase
    {

        private int displayIndex;
        private string dataSourceTable;
        private string fieldName;

        public STextBox()
            : base()
        {
            // New boxes start with a DarkGray border; the color is used only when BorderStyle is
            // FixedSingle.
            this.BorderColor = Color.DarkGray;
        }

        public Color BorderColor { get; set; }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // The base handler runs first, so the border is drawn over the default one. The call
            // to Win32Helper.ResetBorderColor passes the message, the control, 1 and BorderColor.
            if (m.Msg == Win32Helper.WM_PAINT && BorderStyle == BorderStyle.FixedSingle)
            {
                Win32Helper.ResetBorderColor(m, this, 1, BorderColor);
            }
        }

        public int DisplayIndex
        {
            get
            {
                return displayIndex;
            }
            set
            {
                displayIndex = value;
            }
        }

        public string DataSourceTable
        {
            get { return dataSourceTable; }
            set { dataSourceTable = value; }
        }

        public string FieldName
        {
            get
            {
                return fieldName;
            }
            set
            {
                fieldName = value;
            }
        }
    }
}
