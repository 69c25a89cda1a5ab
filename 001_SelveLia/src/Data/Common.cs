/*
 * A record base with table name, audit fields, Recid and RecVersion, marked with DataObjectField
 * flags (primary key, identity, nullable). Recid is marked as key and identity, and the audit
 * fields as nullable.
 */
using System;
using System.ComponentModel;

namespace SelveLia.Data
{
    public class Common
    {
        [DataObjectField(false, true, false)]
        public string TableName { get; set; }
        [DataObjectField(false, false, true)]
        public string CreatedBy { get; set; }
        [DataObjectField(false, false, true)]
        public string ModifiedBy { get; set; }
        [DataObjectField(false, false, true)]
        public DateTime CreatedDateTime { get; set; }
        [DataObjectField(false, false, true)]
        public DateTime ModifiedDateTime { get; set; }
        [DataObjectField(false, false, true)]
        public string TransactionId { get; set; }

        [DataObjectField(true, true, false)]
        public long Recid { get; set; }
        [DataObjectField(false, false, false)]
        public long RecVersion { get; set; }

        /// <summary>
        /// Calls doInsert and discards its bool result; Update and Delete follow the same pattern.
        /// </summary>
        public void Insert()
        {
            doInsert();
        }

        /// <summary>
        /// Returns true with no other work.
        /// </summary>
        public bool doInsert()
        {
            return true;
        }

        public void Update()
        {
            doUpdate();
        }

        public bool doUpdate()
        {
            return true;
        }


        public void Delete()
        {
            doDelete();
        }

        private bool doDelete()
        {
            return true;
        }
    }
}
