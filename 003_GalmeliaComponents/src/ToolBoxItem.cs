/*
 * Plain data holder for a tool-box entry: name, image index, command line, an untyped tag, and a
 * parent link that lets items form a tree.
 */
using System.Windows.Forms;

namespace Galmelia.Components
{
    public class ToolBoxItem
    {
        private string _name = "";
        /// <summary>
        /// Starts at -1 until an image index is assigned.
        /// </summary>
        private int _imageIndex = -1;
        private Galmelia.Components.ToolBoxItem _parent;

        public object tag { get; set; }

        public string CommandLine { get; set; }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
      
        public int ImageIndex
        {
            get { return _imageIndex; }
            set { _imageIndex = value; }
        }

        /// <summary>
        /// Hides Parent from property grids and other designers.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ToolBoxItem Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        public ToolBoxItem()
        {
        }
    }
}
