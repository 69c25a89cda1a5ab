/*
 * Describes one query source: an alias, a table, how it links to its parent, its selected fields,
 * and a DataTable for loaded rows.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Data;
using System.Xml.Serialization;
using System.Drawing.Design;

namespace SelveLia.Data
{
    [Serializable]
    public class DataSource
    {
        public String DataSourceName { get; set; }
        public String TableName { get; set; }
        public String JoinSource { get; set; }
        /// <summary>
        /// Defaults to LeftJoin (0); Delayed sources are left out of the main SELECT and get their
        /// own statements.
        /// </summary>
        public DataSourceLinkType LinkType { get; set; }
        public DataField[] MaFields { get; set; }

        /// <summary>
        /// NonSerialized keeps loaded rows out of serialized data; Browsable(false) hides the field
        /// in the property grid.
        /// </summary>
        [NonSerialized]
        [Browsable(false)]
        public DataTable Data;

        public DataSource()
        {

        }

        public DataSource(string _dataSourceName, string _tableName)
            : this()
        {
            DataSourceName = _dataSourceName;
            TableName = _tableName;
        }

    }

    public enum DataSourceLinkType
    {
        LeftJoin = 0,
        InnerJoin = 1,
        ExistJoin = 2,
        NotExistJoin = 3,
        Delayed = 4
    }

}
