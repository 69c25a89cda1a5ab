/*
 * An empty class with no members; it only declares the type.
 */
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Windows.Forms.Design.Behavior;

namespace SelveLia.Components
{
    public class DataGridColumnEditor
    {
    }
}
