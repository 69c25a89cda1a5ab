using System.Windows.Forms;

namespace SelveLia.Components
{
    /// <summary>
    /// Base class of the application's forms.
    /// </summary>
    public class FormBase : Form
    {
        public FormBase()
        {
        }
    }
}
