/*
 * Extends the Windows Forms DataGridView with a filter strip drawn in the lower part of the column
 * header row. It also hand-paints headers and sort arrows, colours alternate rows, can number
 * rows, and redraws the border in a chosen colour. Clicking a strip cell either opens an operator
 * menu or moves one shared TextBox over that cell, and the box's text is copied into Filter for
 * the column in its Tag whenever the box is invalidated. applyFilter then turns every column's
 * filter value into one DataView row-filter expression through parseParameter or
 * parseExcludeParameter, and either sets it on the bound DataTable or passes it to ApplyFilter
 * subscribers, as FilterSource selects. focusFilter, filterBox.Tag and filterMenu.Tag carry the
 * column being filtered between the mouse, keyboard, menu and painting handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Drawing.Drawing2D;

namespace SelveLia.Components
{
    public class DataGrid : DataGridView,IControlBase
    {
        /// <summary>
        /// Per-column filter values and the strip's visibility. Value(column) is read for painting
        /// and for building the expression, and setFileterValue(column, text) writes a value. It is
        /// created once in the constructor and never replaced.
        /// </summary>
        public readonly DataGridFilter Filter;
        /// <summary>
        /// ColumnHeadersHeightSizeMode that was in force before the strip was shown; it is restored
        /// when the strip is hidden again.
        /// </summary>
        private DataGridViewColumnHeadersHeightSizeMode oldHeadersHeightSizeMode;
        /// <summary>
        /// Index of the column whose strip cell has focus, or -1 for none. While it is above -1,
        /// ProcessCmdKey takes over the editing keys and OnCellPainting draws a focus frame around
        /// that column's strip cell.
        /// </summary>
        private int focusFilter = -1;
        /// <summary>
        /// Single editor shared by all columns. It is moved over whichever strip cell was clicked,
        /// and its Tag holds that column's index, or null when it stands for no column.
        /// </summary>
        TextBox filterBox;
        /// <summary>
        /// Raised by applyFilter only when FilterSource is Database. It carries the built
        /// expression, or null once no column has a value.
        /// </summary>
        public event ApplyFilterHandler ApplyFilter;
        /// <summary>
        /// Operator menu for a strip cell. Its Tag is set to the clicked column just before it is
        /// shown, and filterMenu_ItemClicked reads it.
        /// </summary>
        public System.Windows.Forms.ContextMenuStrip filterMenu;
        private bool edited;

        /// <summary>
        /// When true, OnRowPostPaint writes 1-based row numbers into the row headers.
        /// </summary>
        public bool ShowRowIndex { get; set; }
        public Color EvenLineBackColor { get; set; }
        public Color OddLineBackColor { get; set; }
        [System.ComponentModel.Browsable(true)]
        public event DataGridFilterVisibleChangedHandler FilterVisibleChanged;
        /// <summary>
        /// Last expression built by applyFilter, without the leading "And " that it strips;
        /// FilterString exposes it read-only.
        /// </summary>
        private string _filterString="";


        public string FilterString
        {
            get { return _filterString; }
        }
        /// <summary>
        /// Chooses where applyFilter sends the expression: ResultSet filters the bound DataTable's
        /// DefaultView, and Database hands the expression to ApplyFilter subscribers.
        /// </summary>
        public FilterSource FilterSource { get; set; }

        public bool ShowFilter 
        { 
            get{return Filter.Visible;}

            set
            {
                bool oldValue = Filter.Visible;
                Filter.Visible = value;
                // The test reads Filter.Visible back after the assignment, so FilterVisibleChanged
                // fires only when the visibility actually differs from before; assigning the
                // current value raises nothing.
                if (oldValue != Filter.Visible)
                {
                    if (this.FilterVisibleChanged != null)
                    {
                        this.FilterVisibleChanged(this, new DataGridFilterVisibleChangedArgs(this.Filter, oldValue, value));
                    }
                }
            }

        }
        /// <summary>
        /// Colour WndProc uses to redraw the border, only when BorderStyle is FixedSingle.
        /// </summary>
        public Color BorderColor { get; set; }
        public DataGrid()
        {
            // Builds the menu first, then Filter, then the filter box. The box goes into the
            // grid's own Controls, so its Left and Top are grid client coordinates;
            // OnColumnHeaderMouseClick relies on this when placing it over a header cell.
            initFilterMenu();
            this.OddLineBackColor = SystemColors.Window;
            this.EvenLineBackColor = System.Drawing.SystemColors.ControlLight;
            this._filterString = "";
            this.BorderColor = System.Drawing.Color.DarkGray;
            this.Filter = new DataGridFilter(this);
            this.filterBox = new TextBox();
            this.filterBox.BorderStyle = BorderStyle.None;
            this.filterBox.Visible = false;
            // Every invalidation of the box writes its current text into Filter for the column in
            // its Tag. This is how typed text is committed, and the other handlers call the
            // handler directly after hiding the box.
            this.filterBox.Invalidated += new InvalidateEventHandler(filterBox_Invalidated);
            this.filterBox.Enter += new EventHandler(filterBox_Enter);
            this.Controls.Add(this.filterBox);
            // Showing or hiding the strip resizes the header row through Filter_VisibleChanged.
            this.Filter.VisibleChanged += new DataGridFilterVisibleChangedHandler(Filter_VisibleChanged);
            this.Filter.VisibleChanging += new DataGridFilterVisibleChangingHandler(Filter_VisibleChanging);
            this.MouseWheel += new MouseEventHandler(DataGrid_MouseWheel);

          
        }

        
        void DataGrid_MouseWheel(object sender, MouseEventArgs e)
        {
             
        }

        /// <summary>
        /// DataGridView calls this to create its Columns collection, so this grid keeps its columns
        /// in a DataGridColumnCollection built with a reference to the grid.
        /// </summary>
        protected override DataGridViewColumnCollection CreateColumnsInstance()
        {
            return new DataGridColumnCollection(this);
        }


     

        /// <summary>
        /// Builds the operator menu. Each item's Tag is the case number that filterMenu_ItemClicked
        /// switches on, so a new item needs a matching Tag and case. The "-" entry gets no Tag, so
        /// clicks on it are ignored.
        /// </summary>
        private void initFilterMenu()
        {
            this.filterMenu = new ContextMenuStrip();

            ToolStripItem filterItem;

            filterItem = this.filterMenu.Items.Add("Contains");
            filterItem.Tag = 0;

            filterItem = this.filterMenu.Items.Add("Does not contain");
            filterItem.Tag = 1;

            filterItem = this.filterMenu.Items.Add("Starts with");
            filterItem.Tag = 2;

            filterItem = this.filterMenu.Items.Add("Ends with");
            filterItem.Tag = 3;

            filterItem = this.filterMenu.Items.Add("Is not");
            filterItem.Tag = 4;

            filterItem = this.filterMenu.Items.Add("More than");
            filterItem.Tag = 5;

            filterItem = this.filterMenu.Items.Add("Less than");
            filterItem.Tag = 6;

            filterItem = this.filterMenu.Items.Add("More or equal");
            filterItem.Tag = 7;

            filterItem = this.filterMenu.Items.Add("Less or equeal");
            filterItem.Tag = 8;

            this.filterMenu.Items.Add("-");

            filterItem = this.filterMenu.Items.Add("Clear filter");
            filterItem.Tag = 9;

            filterItem = this.filterMenu.Items.Add("Clear all filters");
            filterItem.Tag = 10;

            this.filterMenu.ItemClicked += new ToolStripItemClickedEventHandler(filterMenu_ItemClicked);



        }

        /// <summary>
        /// Rewrites the clicked column's current filter value in the chosen operator's syntax and
        /// reapplies all filters. With the value abc, Starts with stores "abc*", which
        /// parseParameter turns into like 'abc%'. Tag 7 stores "abc.." (&gt;=) and Tag 8 stores
        /// "..abc" (&lt;=). Contains and Does not contain store "*abc*" and "!*abc*"; the second
        /// goes through parseExcludeParameter because it starts with "!". The wrapping is applied
        /// to whatever text is already stored.
        /// </summary>
        private void filterMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Without an int Tag, OnColumnHeaderMouseClick recorded no column, so there is nothing
            // to rewrite.
            if (!(this.filterMenu.Tag is int))
                return;
            int column = (int)this.filterMenu.Tag;
            // A column with no value yet counts as "". Starts with on such a column stores "*",
            // which parseParameter ignores as match-all.
            string value = this.Filter.Value(column)==null ? "" : this.Filter.Value(column).ToString(); 
            
            if (e.ClickedItem.Tag is int)
            {
                switch ((int)e.ClickedItem.Tag)
                {
                    case 0:
                        this.Filter.setFileterValue(column,string.Format("*{0}*",value));
                        break;
                    case 1:
                        this.Filter.setFileterValue(column,string.Format("!*{0}*",value));
                        break;
                    case 2:
                        this.Filter.setFileterValue(column,string.Format("{0}*",value));
                        break;
                    case 3:
                        this.Filter.setFileterValue(column,string.Format("*{0}",value));
                        break;
                    case 4:
                        this.Filter.setFileterValue(column,string.Format("!{0}",value));
                        break;
                    case 5:
                        this.Filter.setFileterValue(column,string.Format(">{0}",value));
                        break;
                    case 6:
                        this.Filter.setFileterValue(column,string.Format("<{0}",value));
                        break;
                    case 7:
                        this.Filter.setFileterValue(column,string.Format("{0}..",value));
                        break;
                    case 8:
                        this.Filter.setFileterValue(column,string.Format("..{0}",value));
                        break;
                    case 9:
                        this.Filter.setFileterValue(column,"");
                        break;
                    case 10:
                        this.ClearFilter();
                        break;
                }

                // Clicks on items without an int Tag skip both the reapply and the repaint. Every
                // other item reapplies all columns and repaints, so the strip shows the new text.
                this.applyFilter();
                this.Refresh();
            }
            

        

        }

        void filterBox_Enter(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Empties every column's filter and the editor's text, but does not rebuild or apply the
        /// expression; menu case 10 calls applyFilter right after.
        /// </summary>
        public void ClearFilter()
        {
            Filter.Clear();
            this.filterBox.Text = "";
        }

        protected override void OnColumnHeadersHeightChanged(EventArgs e)
        {
            // Hiding the box and then running its Invalidated handler commits the typed text to
            // Filter before the header layout changes under the box.
            if (this.filterBox.Visible)
            {
                this.filterBox.Hide();
                filterBox_Invalidated(this.filterBox, null);
            }
            
            base.OnColumnHeadersHeightChanged(e);
        }

        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            // Base handling runs first, so the new width is in place. An open box is closed and
            // committed because it no longer matches its cell, and Refresh repaints the hand-drawn
            // headers at the new width.
            base.OnColumnWidthChanged(e);
            if (this.filterBox.Visible)
            {
                this.filterBox.Hide();
                filterBox_Invalidated(this.filterBox, null);
            }
            this.Refresh();
        }

        /// <summary>
        /// Commit point for the editor: copies its text into Filter for the column in its Tag.
        /// Callers pass null or a rectangle as the event data, which is not read. The Tag guard
        /// skips the copy when the box stands for no column, and the Count check skips it when that
        /// index no longer exists, for example after columns were removed.
        /// </summary>
        void filterBox_Invalidated(object sender, InvalidateEventArgs e)
        {
            if (!(this.filterBox.Tag is int))
                return;
            int col = (int)this.filterBox.Tag;
            if(col < this.Columns.Count)
                Filter.setFileterValue(col, this.filterBox.Text);
        }

        void Filter_VisibleChanging(object sender, DataGridFilterVisibleChangingArgs e)
        {
           
        }

        /// <summary>
        /// Grows or shrinks the header row by one template row plus 2 pixels to make room for the
        /// strip. With a RowTemplate height of 22, showing the strip adds 24 pixels and hiding it
        /// takes the same 24 away.
        /// </summary>
        void Filter_VisibleChanged(object sender, DataGridFilterVisibleChangedArgs e)
        {
            if(e.NewValue)
            {
                this.oldHeadersHeightSizeMode = this.ColumnHeadersHeightSizeMode;
                // EnableResizing is set before the height changes because under AutoSize the grid
                // sizes the header row itself, and the added height would not hold.
                this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
                this.ColumnHeadersHeight +=
                    this.RowTemplate.Height + 2;
            }
            else
            {
                // The height is lowered only when it can contain the strip, so the header height
                // does not go below the grid's minimum of 4.
                if (this.ColumnHeadersHeight - (this.RowTemplate.Height + 2) >= 4)
                    this.ColumnHeadersHeight -=
                        this.RowTemplate.Height + 2;
                               
                // The size mode is restored only after the height is lowered, so the lower height
                // is set while resizing is still enabled.
                this.ColumnHeadersHeightSizeMode = this.oldHeadersHeightSizeMode;
                // No filter cell keeps the focus, so the arrow keys move between cells again.
                this.focusFilter = -1;
            }

        }

        protected override void WndProc(ref Message m)
        {
            // The base class paints first. The border is then drawn over it in BorderColor through
            // Win32Helper.ResetBorderColor, and only for FixedSingle borders.
            base.WndProc(ref m);
            if (m.Msg == Win32Helper.WM_PAINT)
            {
                if (this.BorderStyle == System.Windows.Forms.BorderStyle.FixedSingle)
                {
                    Win32Helper.ResetBorderColor(m, this, 1, BorderColor);
                }
            }
            
        }
        /// <summary>
        /// Header cells, except the top-left corner cell, are painted completely here and marked
        /// Handled, so the grid draws nothing over them. Data cells are only recoloured: their
        /// style's back colour changes and painting continues as normal.
        /// </summary>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1) // header
            {
                if (e.ColumnIndex == -1)
                    return;
                // The base call raises CellPainting for outside handlers before the custom drawing
                // covers the cell.
                base.OnCellPainting(e);

                //----------- bg header ----------------

                Rectangle RecHeader = e.CellBounds;
                e.Graphics.FillRectangle(new SolidBrush(e.CellStyle.BackColor), e.CellBounds);
                e.Graphics.DrawLine(new Pen(SystemColors.ControlDark), 
                    e.CellBounds.Left, e.CellBounds.Top, 
                    e.CellBounds.Left + e.CellBounds.Width, e.CellBounds.Top);
                e.Graphics.DrawLine(new Pen(SystemColors.ControlLightLight), 
                    e.CellBounds.Left, e.CellBounds.Top+1, 
                    e.CellBounds.Left + e.CellBounds.Width, e.CellBounds.Top + 1);


                //---------- filter -------------
                if (!this.Filter.Visible)
                {
                    e.Graphics.DrawLine(new Pen(System.Drawing.SystemColors.ControlDark),
                        e.CellBounds.Left-1,
                        e.CellBounds.Top+3,e.CellBounds.Left-1, 
                        e.CellBounds.Height-2);

                    e.Graphics.DrawLine(new Pen(System.Drawing.SystemColors.ControlLightLight),
                        e.CellBounds.Left,
                        e.CellBounds.Top + 3, e.CellBounds.Left,
                        e.CellBounds.Height-2);

                    RecHeader = e.CellBounds;
                }
                else
                {
                    // Strip layout, traced for a cell 48 pixels high with a RowTemplate height of
                    // 22. The divider lines sit at y 24 and 25, and the caption area RecHeader is
                    // 26 high. The white input area runs from y 26 for 20 pixels, and the
                    // drop-down arrow's top edge is at y 35.
                    e.Graphics.DrawLine(new Pen(System.Drawing.SystemColors.ControlDark),
                        e.CellBounds.Left - 1,
                        e.CellBounds.Top + 3, e.CellBounds.Left - 1,
                        e.CellBounds.Height -2 - this.RowTemplate.Height-2);

                    e.Graphics.DrawLine(new Pen(System.Drawing.SystemColors.ControlLightLight),
                        e.CellBounds.Left, e.CellBounds.Top + 3,
                        e.CellBounds.Left, e.CellBounds.Height - 2 - this.RowTemplate.Height-2);

                    e.Graphics.DrawLine(new Pen(System.Drawing.SystemColors.ControlDark),
                        e.CellBounds.Left,
                        e.CellBounds.Height - 2 - this.RowTemplate.Height,
                        e.CellBounds.Left + e.CellBounds.Width, e.CellBounds.Height - 2 - this.RowTemplate.Height);


                    e.Graphics.DrawLine(new Pen(System.Drawing.SystemColors.ControlLightLight),
                        e.CellBounds.Left,
                        e.CellBounds.Height - 1 - this.RowTemplate.Height,
                        e.CellBounds.Left + e.CellBounds.Width, e.CellBounds.Height - 1 - this.RowTemplate.Height);


                    // Caption area: the cell minus one template row, so the caption and sort arrow
                    // stay above the strip.
                    RecHeader = new Rectangle(e.CellBounds.Left,e.CellBounds.Top,
                                              e.CellBounds.Width,e.CellBounds.Height-this.RowTemplate.Height);
                    


                    e.Graphics.DrawLine(new Pen(System.Drawing.SystemColors.ControlLight),
                        e.CellBounds.Left,
                        e.CellBounds.Height - this.RowTemplate.Height,
                        e.CellBounds.Left + e.CellBounds.Width-3, e.CellBounds.Height - 2);

                    e.Graphics.FillRectangle(new SolidBrush(System.Drawing.SystemColors.Window),
                        e.CellBounds.Left, e.CellBounds.Height - this.RowTemplate.Height, e.CellBounds.Width-1,
                        RowTemplate.Height - 2);


                    //-------- arr ------------

                    Point[] arrPoint=new Point[3];
                    // The arrow's two top points lie on one row 7 pixels apart, 5 and 12 pixels
                    // from the right edge. The third lies (int)(5*sqrt(3)/2), about 4 pixels,
                    // below them, so the arrow points down.
                    arrPoint[0]=new Point(e.CellBounds.X + e.CellBounds.Width - 5,
                                e.CellBounds.Height  - (RowTemplate.Height+5)/2);
                    arrPoint[1] = new Point(e.CellBounds.X + e.CellBounds.Width - 12,
                                e.CellBounds.Height  - (RowTemplate.Height + 5) / 2);
                    arrPoint[2] = new Point(e.CellBounds.X + e.CellBounds.Width - 8,
                              (int)(5 * Math.Sqrt(3) / 2 + e.CellBounds.Height - (RowTemplate.Height + 5) / 2));
                     


                    e.Graphics.FillPolygon(new SolidBrush(SystemColors.ControlDarkDark)
                        , arrPoint);
                    //------------ fText -------------
                    if (this.Filter.Value(e.ColumnIndex) != null)
                    {
                        SizeF fStringMeasure = e.Graphics.MeasureString(
                            this.Filter.Value(e.ColumnIndex).ToString(), e.CellStyle.Font);

                        e.Graphics.DrawString(this.Filter.Value(e.ColumnIndex).ToString(),
                        this.Font,
                        new SolidBrush(this.ForeColor), new RectangleF(
                        e.CellBounds.Left, e.CellBounds.Height - (int)fStringMeasure.Height - 5, e.CellBounds.Width-15,
                        fStringMeasure.Height));
                    }
                    //-------------- Focus -------
                    if (this.focusFilter == e.ColumnIndex)
                    {

                        Pen p = new Pen(SystemColors.ControlDark);

                        e.Graphics.DrawRectangle(p,
                        e.CellBounds.Left, e.CellBounds.Height - RowTemplate.Height-1, e.CellBounds.Width-2,
                        RowTemplate.Height-2);

                    }
                }
                e.Graphics.DrawLine(new Pen(System.Drawing.SystemColors.ControlDark),
                    e.CellBounds.Left,
                    e.CellBounds.Height, e.CellBounds.Left + e.CellBounds.Width,
                    e.CellBounds.Height);
                //---------- sort arr -------------------------
                if (this.SortedColumn != null)
                 {
                     if (SortedColumn.Index == e.ColumnIndex)
                     {


                         Point[] drawPoints = new Point[3];
                         if (this.SortOrder == SortOrder.Descending)
                         {
                             drawPoints[0].X = RecHeader.Left + RecHeader.Width - 14;
                             drawPoints[0].Y = RecHeader.Top + (RecHeader.Height - 12) / 2;
                             drawPoints[1].X = RecHeader.Left + RecHeader.Width - 14 + 8;
                             drawPoints[1].Y = RecHeader.Top + (RecHeader.Height - 12) / 2;
                             drawPoints[2].X = RecHeader.Left + RecHeader.Width - 14 + 3;
                             drawPoints[2].Y = RecHeader.Top + (RecHeader.Height - 12) / 2 + 6;
                             e.Graphics.FillPolygon(new SolidBrush(SystemColors.ControlLightLight), drawPoints);
                             drawPoints[0].Offset(-1, 0);
                             drawPoints[1].Offset(-1, -1);
                             drawPoints[2].Offset(-1, -1);

                             e.Graphics.FillPolygon(new SolidBrush(SystemColors.ControlDark), drawPoints);

                         }
                         else
                         {
                             drawPoints[0].X = RecHeader.Left + RecHeader.Width - 15;
                             drawPoints[0].Y = RecHeader.Top + (RecHeader.Height - 12) / 2 + 6;
                             drawPoints[1].X = RecHeader.Left + RecHeader.Width - 15 + 9;
                             drawPoints[1].Y = RecHeader.Top + (RecHeader.Height - 12) / 2 + 6;
                             drawPoints[2].X = RecHeader.Left + RecHeader.Width - 15 + 4;
                             drawPoints[2].Y = RecHeader.Top + (RecHeader.Height - 12) / 2 - 1;
                             e.Graphics.FillPolygon(new SolidBrush(SystemColors.ControlLightLight), drawPoints);
                             drawPoints[0].Offset(+1, -1);
                             drawPoints[1].Offset(-1, -1);
                             drawPoints[2].Offset(0, -1);
                             e.Graphics.FillPolygon(new SolidBrush(SystemColors.ControlDark), drawPoints);
                         }
                     }
                 }
                //--------- text header ----------------------
                SizeF fSize = e.Graphics.MeasureString(this.Columns[e.ColumnIndex].HeaderText,
                            e.CellStyle.Font);
                Point fPoint = new Point(e.CellBounds.Left, e.CellBounds.Top + 2);
                switch (this.ColumnHeadersDefaultCellStyle.Alignment)
                {
                    case DataGridViewContentAlignment.TopLeft:

                        fPoint.X = RecHeader.Left;
                        fPoint.Y = RecHeader.Top + 2;
                        break;

                    case DataGridViewContentAlignment.TopCenter:
                        if (fSize.Width >= RecHeader.Width)
                            fPoint.X = RecHeader.Left;
                        else
                            fPoint.X = RecHeader.Left + (int)(RecHeader.Width - fSize.Width) / 2;
                        fPoint.Y = RecHeader.Top + 2;
                        break;

                    case DataGridViewContentAlignment.TopRight:
                        if (fSize.Width >= RecHeader.Width)
                            fPoint.X = RecHeader.Left;
                        else
                            fPoint.X = RecHeader.Left + RecHeader.Width - (int)fSize.Width;
                        fPoint.Y = RecHeader.Top + 2;
                        break;


                    case DataGridViewContentAlignment.MiddleLeft:
                        fPoint.X = RecHeader.Left;
                        if (fSize.Height >= RecHeader.Height)
                            fPoint.Y = RecHeader.Top;
                        else
                            fPoint.Y = RecHeader.Top + (int)(RecHeader.Height - fSize.Height) / 2;
                        break;
                    case DataGridViewContentAlignment.MiddleCenter:
                        if (fSize.Width >= RecHeader.Width)
                            fPoint.X = RecHeader.Left;
                        else
                            fPoint.X = RecHeader.Left + (int)(RecHeader.Width - fSize.Width) / 2;

                        if (fSize.Height >= RecHeader.Height)
                            fPoint.Y = RecHeader.Top;
                        else
                            fPoint.Y = RecHeader.Top + (int)(RecHeader.Height - fSize.Height) / 2;
                        break;
                    case DataGridViewContentAlignment.MiddleRight:
                        if (fSize.Width >= RecHeader.Width)
                            fPoint.X = RecHeader.Left;
                        else
                            fPoint.X = RecHeader.Left + RecHeader.Width - (int)fSize.Width;

                        if (fSize.Height >= RecHeader.Height)
                            fPoint.Y = RecHeader.Top;
                        else
                            fPoint.Y = RecHeader.Top + (int)(RecHeader.Height - fSize.Height) / 2;
                        break;


                    // NotSet is placed like BottomLeft.
                    case DataGridViewContentAlignment.NotSet:
                    case DataGridViewContentAlignment.BottomLeft:
                        fPoint.X = RecHeader.Left;
                        if (fSize.Height >= RecHeader.Height)
                            fPoint.Y = RecHeader.Top;
                        else
                            fPoint.Y = RecHeader.Top + RecHeader.Height - (int)fSize.Height;
                        break;

                    case DataGridViewContentAlignment.BottomCenter:
                        if (fSize.Width >= RecHeader.Width)
                            fPoint.X = RecHeader.Left;
                        else
                            fPoint.X = RecHeader.Left + (int)(RecHeader.Width - fSize.Width) / 2;

                        if (fSize.Height >= RecHeader.Height)
                            fPoint.Y = RecHeader.Top;
                        else
                            fPoint.Y = RecHeader.Top + RecHeader.Height - (int)fSize.Height;
                        break;

                    case DataGridViewContentAlignment.BottomRight:
                        if (fSize.Width >= RecHeader.Width)
                            fPoint.X = RecHeader.Left;


                        else
                            fPoint.X = RecHeader.Left + RecHeader.Width - (int)fSize.Width;

                        if (fSize.Height >= RecHeader.Height)
                            fPoint.Y = RecHeader.Top;
                        else
                            fPoint.Y = RecHeader.Top + RecHeader.Height - (int)fSize.Height;
                        break;
                }

                RecHeader.Width = RecHeader.Width - 14;
                // A caption taller than the caption area is not drawn at all.
                if (fSize.Height < RecHeader.Height)
                    e.Graphics.DrawString(this.Columns[e.ColumnIndex].HeaderText,
                    this.Font,
                    new SolidBrush(this.ForeColor),
                    new RectangleF(fPoint,
                    new System.Drawing.Size(fSize.ToSize().Width + 1, fSize.ToSize().Height)));


                // Marks the header cell as painted, so the grid's default header drawing is
                // skipped.
                e.Handled = true;
            }
            //--------------- oddevencellbackgroudn --------
            if (e.RowIndex > -1&& e.CellStyle.BackColor== this.DefaultCellStyle.BackColor)
            {
                if (e.RowIndex % 2 == 0)
                    e.CellStyle.BackColor = this.OddLineBackColor;
                else

                    e.CellStyle.BackColor = this.EvenLineBackColor;
            }
        }

        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            // Row numbers are 1-based and drawn 15 pixels right and 5 pixels down from the row's
            // top-left corner. Selected rows use the row header's selection colour.
            if (this.ShowRowIndex)
            {
                // Mono leaves InheritedRowStyle.Font null; the grid's own font stands in.
                Font font = e.InheritedRowStyle.Font ?? this.Font;
                if (this.Rows[e.RowIndex].Selected)
                {
                    e.Graphics.DrawString((e.RowIndex + 1).ToString(), font,
                        new SolidBrush(this.RowHeadersDefaultCellStyle.SelectionForeColor),
                        e.RowBounds.Location.X + 15, e.RowBounds.Location.Y + 5);
                }
                else
                {
                    e.Graphics.DrawString((e.RowIndex + 1).ToString(), font,
                        new SolidBrush(this.RowHeadersDefaultCellStyle.ForeColor),
                        e.RowBounds.Location.X + 15, e.RowBounds.Location.Y + 5);
                }
            }
            base.OnRowPostPaint(e); 
        }

        

        protected override void OnSizeChanged(EventArgs e)
        {
            
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Routes header clicks. When the strip is shown, a click below ColumnHeadersHeight minus
        /// one template row is in the strip: any open box is committed, the column takes the filter
        /// focus, and the click either opens the operator menu (in the arrow zone) or opens the box
        /// over the cell. Any other header click hides the box, clears its Tag, drops the focus and
        /// lets the base class handle the click, which includes sorting.
        /// </summary>
        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            int shift = 0;
            if (this.Filter.Visible)
                if (e.Y > this.ColumnHeadersHeight - this.RowTemplate.Height)
                {
                    if (this.filterBox.Visible)
                    {
                        this.filterBox.Hide();
                        // Moving from one strip cell to another commits the text typed for the
                        // previous column before the box moves.
                        filterBox_Invalidated(this.filterBox, new InvalidateEventArgs(GetCellDisplayRectangle(e.ColumnIndex, -1,true)));
                    }
                    this.focusFilter = e.ColumnIndex;
                    
                    // e.X counts from the cell's full left edge, while the display rectangle
                    // covers only the visible part. When the first shown column is partly scrolled
                    // off, shift holds the hidden width. With 30 pixels hidden, a click at e.X 90
                    // in a 100-pixel column becomes 60 against a 70-pixel visible width, which is
                    // inside the 15-pixel arrow zone.
                    if (FirstDisplayedCell != null && FirstDisplayedCell.ColumnIndex == e.ColumnIndex &&
                        FirstDisplayedScrollingColumnHiddenWidth >0)
                        shift = FirstDisplayedScrollingColumnHiddenWidth;
                    Rectangle fRec = GetCellDisplayRectangle(e.ColumnIndex, -1,true);
                    // Moves the rectangle down to the strip, which begins one template row above
                    // the header's bottom.
                    fRec.Offset(0, this.ColumnHeadersHeight - this.RowTemplate.Height);
                    // The arrow zone is the last 15 pixels of the visible width, within a vertical
                    // band measured from the strip's top.
                    if (e.X - shift>= fRec.Width - 15 && e.Y >= fRec.Top - 5 - this.RowTemplate.Height/2 && e.Y <= fRec.Top + (this.RowTemplate.Height + 5) / 2)
                    {
                        // The hidden box no longer stands for a column, so a later invalidation
                        // cannot write its old text over the value that the menu sets.
                        this.filterBox.Tag = null;
                        this.filterMenu.Tag = e.ColumnIndex;
                        // The menu opens at the click: the rectangle's left edge plus the
                        // corrected X offset, and the click's Y.
                        this.filterMenu.Show(this, fRec.X + e.X - shift, e.Y);
                        return;
                    }
                    else
                    {
                        
                        // Columns 20 pixels wide or narrower get no box, though the column still
                        // takes the filter focus and its frame is painted.
                        if (fRec.Width - 20 > 0)
                        {
                            // The box is 20 pixels narrower than the cell, which leaves the arrow
                            // uncovered. It is lifted so its bottom sits 5 pixels above the
                            // header's bottom.
                            this.filterBox.Size=new Size(fRec.Width - 20,fRec.Height - 3);
                            this.filterBox.Left = fRec.Left + 2;
                            this.filterBox.Top = fRec.Top + (this.RowTemplate.Height - this.filterBox.Height-5);

                            // The box starts with the column's stored value and its caret at the
                            // end, so typing appends to that value.
                            filterBox.Text = this.Filter.Value(e.ColumnIndex) == null ? "" : this.Filter.Value(e.ColumnIndex).ToString() ;
                            filterBox.Font = this.Font;
                            // Tag decides which column later invalidations write into.
                            filterBox.Tag = e.ColumnIndex;
                            filterBox.Show();
                            filterBox.BringToFront();
                            filterBox.SelectionStart = filterBox.Text.Length;
                            filterBox.Focus();
                        }
                      
                    }

                }
                else
                {
                    this.filterBox.Hide();
                    this.filterBox.Tag = null;
                    this.focusFilter = -1;
                    base.OnColumnHeaderMouseClick(e);
                }
            else
            {
                this.filterBox.Hide();
                this.filterBox.Tag = null;
                this.focusFilter = -1;
                base.OnColumnHeaderMouseClick(e);
                return;
            }
            // Repaints so the focus frame moves to the clicked column.
            this.Invalidate();

        }

        /// <summary>
        /// Ctrl+G toggles the strip in any state and then falls through. While a strip cell has
        /// focus, the listed keys are applied to the box by hand and consumed by returning true,
        /// even when the box is hidden, so the grid does not act on them. Unlisted keys go to the
        /// base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.G | Keys.Control))
                this.ShowFilter = !this.ShowFilter;

            if (this.focusFilter > -1)
            {
                switch (keyData)
                {
                    // Right collapses a selection, otherwise moves the caret one place, and does
                    // nothing at the end of the text. Left does the same toward the start.
                    case Keys.Right:
                        if (this.filterBox.Visible)
                            if (this.filterBox.SelectionStart >= 0 && this.filterBox.SelectionStart < this.filterBox.Text.Length)
                                if (this.filterBox.SelectionLength > 0)
                                    this.filterBox.SelectionLength = 0;
                                else
                                    this.filterBox.SelectionStart += 1;
                        break;
                    case Keys.Left:
                        if (this.filterBox.Visible)
                            if (this.filterBox.SelectionStart > 0 && this.filterBox.SelectionStart <= this.filterBox.Text.Length)
                                if (this.filterBox.SelectionLength > 0)
                                    this.filterBox.SelectionLength = 0;
                                else
                                    this.filterBox.SelectionStart -= 1;
                        break;
                    // Shift+Right lengthens the selection by one character.
                    case Keys.Right | Keys.Shift:
                        if (this.filterBox.Visible)
                            if (this.filterBox.SelectionLength <= this.filterBox.Text.Length)
                                this.filterBox.SelectionLength += 1;
                            else
                                this.filterBox.SelectionLength -= 1;
                        break;
                    // Shift+Left shortens an existing selection from its end.
                    case Keys.Left | Keys.Shift:
                        if (this.filterBox.Visible)
                            if (this.filterBox.SelectionLength <= 0)
                            {
                                // With no selection the character left of the caret is selected.
                                if (this.filterBox.SelectionStart > 0)
                                    this.filterBox.Select(this.filterBox.SelectionStart - 1, 1);
                            }
                            else
                                this.filterBox.SelectionLength -= 1;
                        break;
                    // Tab moves to the next visible column's strip cell, skipping hidden columns,
                    // by simulating a strip click on it. From focus 2, with column 3 hidden and
                    // column 4 visible, column 4 is chosen. On the last column, or when only
                    // hidden columns follow, the key is consumed and nothing moves.
                    case Keys.Tab:
                        if (this.focusFilter < (this.Columns.Count - 1))
                        {
                            int column = this.focusFilter + 1;
                            for (; column < this.Columns.Count && !this.Columns[column].Visible; column++) { }
                            if (column < this.Columns.Count && this.Columns[column].Visible)
                            {
                                
                                Rectangle fRec = GetCellDisplayRectangle(column, -1,true);
                                // A column showing less than 15 pixels is scrolled into view by
                                // one large scrollbar step before the click is simulated.
                                if (fRec.Width < 15)
                                    this.HorizontalScrollingOffset += HorizontalScrollBar.LargeChange;

                                // The box's current Y supplies the click's Y. X 0 keeps the click
                                // out of the arrow zone on columns wider than 15 pixels.
                                DataGridViewCellMouseEventArgs fMouseCell = new
                                    DataGridViewCellMouseEventArgs(column, -1, 0,
                                    this.filterBox.Location.Y, new MouseEventArgs(MouseButtons.Left, 1, 0,
                                    this.filterBox.Location.Y, 0));
                                this.OnColumnHeaderMouseClick(fMouseCell);
                            }
                        }
                        break;
                    // Invalidate raises the box's Invalidated event, which commits its text to
                    // Filter before applyFilter reads Filter. Enter with the box closed is
                    // consumed without effect.
                    case Keys.Return:
                        if (this.filterBox.Visible && this.filterBox.Focused)
                        {
                            this.filterBox.Invalidate();
                            applyFilter();
                        }
                        break;
                    case Keys.Home:
                        if (this.filterBox.Visible && this.filterBox.Focused)
                            this.filterBox.SelectionStart = 0;
                        break;
                    case Keys.End:
                        if (this.filterBox.Visible && this.filterBox.Focused)
                            this.filterBox.SelectionStart = this.filterBox.Text.Length;
                        break;


                    // Shift+Home selects from the start up to the caret; Shift+End selects from
                    // the caret to the end.
                    case Keys.Home | Keys.Shift:
                        if (this.filterBox.Visible && this.filterBox.Focused)
                        {
                            int i = this.filterBox.SelectionStart;
                            this.filterBox.SelectionStart = 0;
                            this.filterBox.SelectionLength = i;
                        }
                        break;
                    case Keys.End | Keys.Shift:
                        if (this.filterBox.Visible && this.filterBox.Focused)
                        {
                            int i = this.filterBox.Text.Length - this.filterBox.SelectionStart;
                            this.filterBox.SelectionLength = i;
                        }
                        break;
                    // The keypad decimal key is turned into "." here: at the end of the text it is
                    // appended, and elsewhere it is inserted at the caret, which then sits after
                    // it. With "12" and the caret at 1, the text becomes "1.2" with the caret at
                    // 2.
                    case Keys.Decimal:
                        if (this.filterBox.Visible && this.filterBox.Focused)
                        {
                            if (this.filterBox.SelectionStart == this.filterBox.Text.Length)
                            {
                                this.filterBox.Text = this.filterBox.Text + ".";
                                this.filterBox.SelectionStart = this.filterBox.Text.Length;
                            }
                            else
                            {
                                int i = this.filterBox.SelectionStart;
                                this.filterBox.Text = this.filterBox.Text.Insert(this.filterBox.SelectionStart, ".");
                                this.filterBox.SelectionStart = i + 1;
                            }
                        }
                        break;
                    // Delete removes the selection, or the character after the caret, and leaves
                    // the caret where the deletion began. At the end of the text it does nothing.
                    case Keys.Delete:
                        if (this.filterBox.Visible && this.filterBox.Focused
                            && this.filterBox.SelectionStart != this.filterBox.Text.Length)
                        {
                            int i = this.filterBox.SelectionStart;
                            if (this.filterBox.SelectionLength > 0)
                                this.filterBox.Text = this.filterBox.Text.Remove(this.filterBox.SelectionStart, this.filterBox.SelectionLength);
                            else
                                this.filterBox.Text = this.filterBox.Text.Remove(this.filterBox.SelectionStart, 1);
                            this.filterBox.SelectionStart = i;
                        }
                        break;
                    // These shifted keys are mapped to the characters they give on a US keyboard
                    // layout and typed into the box through filterKey. "!" is the exclusion prefix
                    // the parsers look for.
                    case Keys.Shift | Keys.D1:
                        filterKey("!");
                        break;
                    case Keys.Shift | Keys.D3:
                        filterKey("#");
                        break;
                    case Keys.Shift | Keys.D4:
                        filterKey("$");
                        break;
                    case Keys.Shift | Keys.D5:
                        filterKey("%");
                        break;
                    case Keys.Shift | Keys.D7:
                        filterKey("&");
                        break;
                    case Keys.Shift | Keys.D9:
                        filterKey("(");
                        break;
                    case Keys.Shift | Keys.OemQuotes:
                        filterKey("\"");
                        break;
                    case Keys.OemQuotes:
                        filterKey("'");
                        break;
                    case Keys.OemPeriod:
                        filterKey(".");
                        break;

                    default:
                        return base.ProcessCmdKey(ref msg, keyData);

                }
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
            
        }

        /// <summary>
        /// Inserts a character at the caret, replacing any selection through Paste, and puts the
        /// caret just after it. It does nothing unless the box is shown and focused.
        /// </summary>
        private void filterKey(string keychar)
        {
            if (this.filterBox.Visible && this.filterBox.Focused)
            {
                int i = this.filterBox.SelectionStart;
                this.filterBox.Paste(keychar);
                this.filterBox.SelectionStart = i + 1;
            }

        }


        /// <summary>
        /// Horizontal scrolling moves the column out from under the box, so the box is closed and
        /// its text committed. Vertical scrolling leaves it open.
        /// </summary>
        protected override void OnScroll(ScrollEventArgs e)
        {
            base.OnScroll(e);
            if(this.filterBox.Visible)
                if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
                {
                    this.filterBox.Hide();
                    filterBox_Invalidated(this.filterBox, null);
                }
        }

        /// <summary>
        /// A click on any data cell closes and commits the box, drops the strip focus, and repaints
        /// to remove the focus frame.
        /// </summary>
        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            base.OnCellClick(e);
            if (this.filterBox.Visible)
            {
                this.filterBox.Hide();
                filterBox_Invalidated(this.filterBox, null);
            }
            this.focusFilter = -1;
            this.Invalidate();
        }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            base.OnDataError(displayErrorDialogIfNoHandler, e);
        }

        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            base.OnPreviewKeyDown(e);
        }

        protected override void OnRowHeadersWidthChanged(EventArgs e)
        {
            base.OnRowHeadersWidthChanged(e);
            // A change in row header width shifts every column sideways, so an open box is closed
            // and committed.
            if(this.filterBox.Visible)
            {
                this.filterBox.Hide();
                filterBox_Invalidated(this.filterBox, null);
            }
        }

       
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Rebuilds the whole expression, in column order, from every column that has a
        /// DataPropertyName and a non-blank value. Each part comes back as " And (...)", and the
        /// leading "And " is removed once. With Name set to "ab*" and Qty set to "5..", the result
        /// is "( ([Name] like 'ab%')) And ( ([Qty] &gt;= '5'))".
        /// </summary>
        virtual protected void applyFilter()
        {
            string fFilterString = "";
            foreach (DataGridViewColumn col in this.Columns)
                if(!string.IsNullOrEmpty(col.DataPropertyName ))
                if (this.Filter.Value(col.Index) != null)
                    if(this.Filter.Value(col.Index).ToString().Trim()!="")
                    {
                        string fValue = this.Filter.Value(col.Index).ToString();
                        // A value starting with "!" is parsed as a whole by parseExcludeParameter;
                        // any other value goes to parseParameter.
                        if(fValue.StartsWith("!"))
                        fFilterString += this.parseExcludeParameter(col.DataPropertyName, fValue);
                        else
                        fFilterString += this.parseParameter(col.DataPropertyName, fValue);

                    }
            if (!string.IsNullOrEmpty(fFilterString))
            {
                fFilterString = fFilterString.Trim();
                // The length test keeps Substring(0, 4) from throwing on results shorter than four
                // characters, and the comparison ignores case.
                if(fFilterString.Length > 3)
                if (fFilterString.Substring(0, 4).ToLower() == "and ")
                    fFilterString = fFilterString.Substring(4);
                this._filterString = fFilterString;
                if (this.DataSource != null)
                        switch (this.FilterSource)
                        {
                            case FilterSource.ResultSet:

                                // The DataTable is taken directly or from behind a BindingSource.
                                // Any other source, or a table with no rows, leaves the view's
                                // RowFilter as it was, while _filterString still holds the new
                                // expression.
                                DataTable ds = null;
                                if (this.DataSource is DataTable)
                                    ds = this.DataSource as DataTable;
                                else if (this.DataSource is BindingSource)
                                    ds = (this.DataSource as BindingSource).DataSource as DataTable;
                                if (ds == null)
                                    break;
                                if (ds.Rows.Count == 0)
                                    break;
                                // An expression the DataView cannot parse or evaluate throws when
                                // assigned; its message is shown in a dialog.
                                try
                                {

                                    ds.DefaultView.RowFilter = fFilterString;



                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message, "Filter"
                                        , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                                break;
                            case FilterSource.Database:
                                // Subscribers get the expression in DataColumn expression syntax,
                                // with the bracketed column names and single-quoted values that
                                // the parsers build.
                                if (this.ApplyFilter != null)
                                    this.ApplyFilter(this,this._filterString);
                                break;
                        }
                
            }
            else
            {
                // When no column has a value, _filterString becomes null; the DataTable path gets
                // null as its RowFilter and the host handler gets null, while a BindingSource over
                // a DataTable sets it to "" first.
                this._filterString = null;
                // Unlike the non-empty path, this one does not check the row count, so an empty
                // table also has its filter removed.
                switch (this.FilterSource)
                {
                    case FilterSource.ResultSet:
                        if (this.DataSource is DataTable)
                            (this.DataSource as DataTable).DefaultView.RowFilter = this._filterString;
                        else
                            if (this.DataSource is BindingSource)
                                if ((this.DataSource as BindingSource).DataSource is DataTable)
                                {
                                    if(this._filterString==null)
                                        this._filterString="";
                                    ((this.DataSource as BindingSource).DataSource as DataTable).DefaultView.RowFilter = this._filterString;
                                }
                            break;
                    case FilterSource.Database:
                        if (this.ApplyFilter != null)
                            this.ApplyFilter(this,this._filterString);
                        break;
                }
                
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside the quoted literals of a filter
        /// expression; it's becomes it''s.
        /// </summary>
        private static string escapeValue(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Turns one column's value into " And (...)", or "" when there is no condition. It splits
        /// the value on commas and joins the parts' conditions with "or". Parts are tested in this
        /// order: "!" prefix, "*" or "%", "&gt;=" or trailing "..", "&gt;", "&lt;=" or leading
        /// "..", "&lt;", inner "..", then a plain value. So "&gt;=5" is never read as "&gt; '=5'",
        /// and "a*.." is a like pattern. For "a,b,c*" the result is " And (([Name] in ('a','b'))
        /// or ([Name] like 'c%'))".
        /// </summary>
        virtual protected string parseParameter(string fieldName, string value)
        {
            string fResult = "";
            string fNormal = "";
            string[] fParams;
            string fDeny = "";
            string fLike = "";

            // An empty field name or value gives no condition. A lone "*" matches everything, so
            // it gives none either.
            if (string.IsNullOrEmpty(fieldName) || string.IsNullOrEmpty(value))
                return fResult;
            if (value.Trim() == "*")
                return fResult;
            // Brackets the column name for the expression, splitting at the last dot.
            // "Orders.Total" becomes "Orders.[Total]", "Name" becomes "[Name]", and a name already
            // in brackets is kept.
            if (fieldName.IndexOf(".") > -1)
            {
                string fTablename = fieldName.Substring(0, fieldName.LastIndexOf("."));
                fieldName = fieldName.Substring(fieldName.LastIndexOf(".") + 1);
                if (fieldName.StartsWith("[")&&fieldName.EndsWith("]"))
                    fieldName = string.Format("{0}.{1}", fTablename, fieldName);
                else
                    fieldName = string.Format("{0}.[{1}]", fTablename, fieldName);
            }
            else

            if (fieldName.StartsWith("[") && fieldName.EndsWith("]"))
                fieldName = string.Format("{0}", fieldName);
            else
                fieldName = string.Format("[{0}]", fieldName);
            // Empty pieces, such as the middle of "a,,b", are dropped, and each remaining piece is
            // trimmed before it is classified.
            fParams = value.Split(new string[] { "," }
                            , StringSplitOptions.RemoveEmptyEntries);
            foreach (string fParam in fParams)
            {
                string fP = fParam.Trim();
                if (fP.StartsWith("!"))
                {
                    // A wildcard in a negated part makes it a not like pattern. "*" becomes "%",
                    // the wildcard of the expression syntax.
                    if (fP.Contains("*") || fP.Contains("%"))
                        fLike += string.Format(" or ({0} not like '{1}')", fieldName, escapeValue(fP.Substring(1).Replace("*", "%")));
                    else
                        if (fP == "!''" || fP == "!\"\"")
                            fDeny += string.Format(" or ({0} <> '{1}')", fieldName, "");
                        else
                            fDeny += string.Format(" or ({0} <> '{1}')", fieldName, escapeValue(fP.Substring(1)));



                    continue;
                }
                else if (fP.Contains("*") || fP.Contains("%"))
                {
                    fLike += string.Format(" or ({0} like '{1}')", fieldName, escapeValue(fP.Replace("*", "%")));
                }
                else
                    if (fP.StartsWith(">=") || fP.EndsWith(".."))
                    {
                        if (fP.StartsWith(">="))
                            fLike += string.Format(" or ({0} >= '{1}')", fieldName, escapeValue(fP.Substring(2)));
                        else
                            fLike += string.Format(" or ({0} >= '{1}')", fieldName, escapeValue(fP.Substring(0, fP.Length - 2)));

                    }
                    else
                        if (fP.StartsWith(">"))
                            fLike += string.Format(" or ({0} > '{1}')", fieldName, escapeValue(fP.Substring(1)));
                        else
                            if (fP.StartsWith("<=") || fP.StartsWith(".."))
                                fLike += string.Format(" or ({0} <= '{1}')", fieldName, escapeValue(fP.Substring(2)));
                            else
                                if (fP.StartsWith("<"))
                                    fLike += string.Format(" or ({0} < '{1}')", fieldName, escapeValue(fP.Substring(1)));
                                else
                                    if (fP.Contains(".."))
                                    {
                                        // "1..5" splits into 1 and 5 and gives a closed range, >=
                                        // '1' and <= '5'. If only one piece remains, the whole
                                        // part is matched as a plain value.
                                        string[] fParamArr = fP.Split(new string[] { ".." }
                        , StringSplitOptions.RemoveEmptyEntries);
                                        if (fParamArr.Length == 1)
                                            fNormal += string.Format("'{0}',", escapeValue(fP));
                                        else
                                            fLike += string.Format(" or ({0} and {1})",
                                                string.Format("({0} >= '{1}')", fieldName, escapeValue(fParamArr[0])),
                                                string.Format("({0} <= '{1}')", fieldName, escapeValue(fParamArr[fParamArr.Length - 1]))
                                            );
                                    }
                                    else
                                        fNormal += string.Format("'{0}',", escapeValue(fP));

            }
            if (!string.IsNullOrEmpty(fNormal))
            {
                // Drops the trailing comma left by the last value: "'a','b'," becomes "'a','b'".
                if (fNormal.Trim().EndsWith(","))
                    fNormal = fNormal.Substring(0, fNormal.Length - 1);
                fResult = string.Format(" ({0} in ({1})) ", fieldName, fNormal);
            }
            // The in list comes first, then the <> conditions, then patterns and ranges. Each of
            // the last two kinds starts with " or ", so a leading "or" is stripped when there is
            // no in list.
            if (!string.IsNullOrEmpty(fDeny))
                fResult = fResult + fDeny;
            if (!string.IsNullOrEmpty(fLike))
                fResult = fResult + fLike;
            fResult = fResult.Trim();
            if (fResult.StartsWith("or"))
                fResult = fResult.Substring(2);
            // The " And (" prefix lets applyFilter concatenate column results directly;
            // applyFilter strips it from the first result.
            if (!string.IsNullOrEmpty(fResult))
                fResult = string.Format(" And ({0})", fResult);

            return fResult;
        }
        /// <summary>
        /// Parses a value that starts with "!". Negated parts join with "and", wildcard parts with
        /// "or", and plain parts form an in list; the field name is bracketed as in parseParameter.
        /// A negated wildcard part adds both a &lt;&gt; and a not like condition: "!*abc*" gives "
        /// And ( ([F] &lt;&gt; '*abc*') and ([F] not like '%abc%'))".
        /// </summary>
        virtual protected string parseExcludeParameter(string fieldName, string value)
        {
            string fResult = "";
            string fNormal = "";
            string[] fParams;
            string fDeny = "";
            string fLike = "";

            if (string.IsNullOrEmpty(fieldName) || string.IsNullOrEmpty(value))
                return fResult;
            if (value.Trim() == "*")
                return fResult;

            if (fieldName.IndexOf(".") > -1)
            {
                string fTablename = fieldName.Substring(0, fieldName.LastIndexOf("."));
                fieldName = fieldName.Substring(fieldName.LastIndexOf(".") + 1);
                if (fieldName.StartsWith("[") && fieldName.EndsWith("]"))
                    fieldName = string.Format("{0}.{1}", fTablename, fieldName);
                else
                    fieldName = string.Format("{0}.[{1}]", fTablename, fieldName);
            }
            else

                if (fieldName.StartsWith("[") && fieldName.EndsWith("]"))
                    fieldName = string.Format("{0}", fieldName);
                else
                    fieldName = string.Format("[{0}]", fieldName);
            fParams = value.Split(new string[] { "," }
                            , StringSplitOptions.RemoveEmptyEntries);
            foreach (string fParam in fParams)
            {
                if (fParam.Trim().StartsWith("!"))
                {
                    if (fParam.Contains("*") || fParam.Contains("%"))
                        fLike += string.Format(" and ({0} not like '{1}')", fieldName, escapeValue(fParam.Trim().Substring(1).Replace("*", "%")));

                    // The "!''" and "!\"\"" forms exclude empty values; like every exclusion they
                    // join with "and".
                    if (fParam.Trim() == "!''" || fParam.Trim() == "!\"\"")
                        fDeny += string.Format(" and ({0} <> '{1}')", fieldName, "");
                    else
                        fDeny += string.Format(" and ({0} <> '{1}')", fieldName, escapeValue(fParam.Trim().Substring(1)));



                    continue;
                }
                else if (fParam.Contains("*") || fParam.Contains("%"))
                {
                    // A positive wildcard part is joined with "or", unlike the negated parts
                    // above.
                    fLike += string.Format(" or ({0} like '{1}')", fieldName, escapeValue(fParam.Trim().Replace("*", "%")));
                }
                else
                    fNormal += string.Format("'{0}',", escapeValue(fParam.Trim()));


            }

            if (!string.IsNullOrEmpty(fNormal))
            {
                if (fNormal.Trim().EndsWith(","))
                    fNormal = fNormal.Substring(0, fNormal.Length - 1);
                fResult = string.Format(" ({0} in ({1})) ", fieldName, fNormal);
            }
            if (!string.IsNullOrEmpty(fDeny))
                fResult = fResult + fDeny;
            if (!string.IsNullOrEmpty(fLike))
                fResult = fResult + fLike;
            fResult = fResult.Trim();
            // "and" is stripped before "or" because, with no in list, either kind of condition can
            // come first.
            if (fResult.StartsWith("and"))
                fResult = fResult.Substring(3);
            if (fResult.StartsWith("or"))
                fResult = fResult.Substring(2);
            if (!string.IsNullOrEmpty(fResult))
                fResult = string.Format(" And ({0})", fResult);

            return fResult;
        }

        int displayIndex;
        public int DisplayIndex
        {
            get { return this.displayIndex; }
            set { this.displayIndex = value; }
        }

        string dataSourceTable;
        public string DataSourceTable
        {
            get { return this.dataSourceTable; }
            set { this.dataSourceTable = value; }
        }

        string fieldName;
        public string FieldName
        {
            get { return this.fieldName; }
            set { this.fieldName = value; }
        }

        /// <summary>
        /// On the finalizer thread only unmanaged state may be released, so the handles and child
        /// controls are left alone, as Component's own finalizer does.
        /// </summary>
        ~DataGrid()
        {
            this.Dispose(false);
        }
    }
        
}
