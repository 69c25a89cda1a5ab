/*
 * Opens a form by type name, passing it a value through a property named RefferenceValue when one
 * exists.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

namespace SelveLia
{
    public class FormHelper
    {
        public static void ReffenceForm(String formName, object filterValue)
        {
            ReffenceForm(formName, filterValue, null);

        }
        public static void ReffenceForm(String formName, object filterValue, Form MDIParent)
        {
            Assembly ass = Assembly.GetExecutingAssembly();
            if (ass == null)
                return;
            Form frm;
            // Looks the name up as a full type name in the executing assembly; an unknown name or
            // a non-Form type shows nothing.
            object c = ass.CreateInstance(formName);
            if (c is Form)
            {
                frm = c as Form;
                // The property is set only if it exists as a public instance property; a value of
                // the wrong type makes SetValue throw.
                PropertyInfo pi = c.GetType().GetProperty("RefferenceValue");
                if (pi != null)
                {
                    pi.SetValue(c, filterValue, null);
                }
                // With a parent given the form opens as an MDI child; otherwise it opens as a
                // normal top-level window.
                if (MDIParent != null)
                    frm.MdiParent = MDIParent;
                frm.Show();
            }
        }

    }
}
