/*
 * Item creates each node with only its name and parent set. Main lists the nodes in the order they
 * should print, because the output follows the array order and not a walk of the tree. Depth comes
 * only from the Parent links.
 */
using System;
using Galmelia.Components;

namespace Galmelia.Example
{
    /// <summary>
    /// Builds a small toolbox tree through Parent and prints each item indented under its parent.
    /// </summary>
    class Program
    {
        static ToolBoxItem Item(string name, ToolBoxItem parent)
        {
            ToolBoxItem item = new ToolBoxItem();
            item.Name = name;
            item.Parent = parent;
            return item;
        }

        static void Main()
        {
            ToolBoxItem root = Item("Toolbox", null);
            ToolBoxItem data = Item("Data", root);
            ToolBoxItem controls = Item("Controls", root);
            ToolBoxItem[] items = { root, data, Item("DataGrid", data), Item("DataSourceCollection", data),
                controls, Item("STextBox", controls), Item("SListBox", controls) };
            foreach (ToolBoxItem item in items)
            {
                string indent = "";
                // Adds two spaces for each ancestor, stopping at a null Parent. DataGrid goes to
                // Data and then to Toolbox, so it gets four spaces, and the root gets none.
                for (ToolBoxItem p = item.Parent; p != null; p = p.Parent)
                {
                    indent += "  ";
                }
                Console.WriteLine(indent + item.Name);
            }
        }
    }
}
