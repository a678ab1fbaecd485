/*
 * Holds a typed DataSet with a single table named "RPSS" whose two string columns pair a control
 * field number with an RPSS number. The constructor creates that table once and adds it to Tables,
 * so the RPSS property and Tables refer to the same instance. Typed rows come from NewRPSSRow,
 * which works because the table overrides GetRowType and NewRowFromBuilder to build RPSSRow.
 */
using System;
using System.Data;

namespace Quatevia.LeddaHad
{
    /// <summary>
    /// DataSet typé de la liste des RPSS tirés au sort.
    /// </summary>
    public class ListeRPSS : DataSet
    {
        #region Variables

        private RPSSDataTable _tableRPSS;

        #endregion

        #region Constructeurs

        public ListeRPSS()
        {
            this.DataSetName = "ListeRPSS";
            this._tableRPSS = new RPSSDataTable();
            this.Tables.Add(this._tableRPSS);
        }

        #endregion

        #region Propriétés

        /// <summary>
        /// Table des RPSS tirés au sort.
        /// </summary>
        public RPSSDataTable RPSS
        {
            get { return this._tableRPSS; }
        }

        #endregion

        #region Classes

        /// <summary>
        /// Table RPSS : numéro de champ de contrôle et numéro de RPSS.
        /// </summary>
        public class RPSSDataTable : DataTable
        {
            public RPSSDataTable()
                : base("RPSS")
            {
                // These column names must match the string indexers in RPSSRow exactly, or the row
                // accessors fail at run time.
                this.Columns.Add("NumChampControl", typeof(string));
                this.Columns.Add("NumRPSS", typeof(string));
            }

            public RPSSRow NewRPSSRow()
            {
                // The cast relies on NewRowFromBuilder returning RPSSRow; NewRow does not add the
                // row, so callers still need Rows.Add.
                return (RPSSRow)this.NewRow();
            }

            protected override Type GetRowType()
            {
                return typeof(RPSSRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new RPSSRow(builder);
            }
        }

        /// <summary>
        /// Ligne de la table RPSS.
        /// </summary>
        public class RPSSRow : DataRow
        {
            internal RPSSRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string NumChampControl
            {
                // A column left unset holds DBNull, and this cast then throws
                // InvalidCastException.
                get { return (string)this["NumChampControl"]; }
                set { this["NumChampControl"] = value; }
            }

            public string NumRPSS
            {
                get { return (string)this["NumRPSS"]; }
                set { this["NumRPSS"] = value; }
            }
        }

        #endregion
    }
}
