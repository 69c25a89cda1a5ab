using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Tests
{
    /// <summary>
    /// What the property grid hands an editor: the context of the edited property and the editor
    /// service; as a site it is in design mode. Other services come from Services. A drop-down
    /// gets its last item picked; a dialog is kept and cancelled.
    /// </summary>
    class EditorService : IWindowsFormsEditorService, ITypeDescriptorContext, ISite
    {
        public IContainer Container { get; set; }
        public object Instance { get; set; }
        public IServiceProvider Services { get; set; }
        public PropertyDescriptor PropertyDescriptor { get { return null; } }
        public IComponent Component { get { return null; } }
        public bool DesignMode { get { return true; } }
        public string Name { get; set; }
        public Form Dialog;

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(IWindowsFormsEditorService) ? this : Services == null ? null : Services.GetService(serviceType);
        }

        public void DropDownControl(Control control)
        {
            ListBox list = (ListBox)control;
            list.SelectedIndex = list.Items.Count - 1;
        }

        public DialogResult ShowDialog(Form dialog)
        {
            Dialog = dialog;
            return DialogResult.Cancel;
        }

        public void CloseDropDown() { }
        public void OnComponentChanged() { }
        public bool OnComponentChanging() { return true; }
    }
}
