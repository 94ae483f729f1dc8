/*
 * Holds tabular text column by column: each Column stores its own cells, and a row exists only as
 * the same position across all columns. AddRow keeps every column the same length by requiring one
 * value per column, which lets RowCount read the first column alone. The indexers and Content read
 * cells back by column first, then row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rendarex.SelneLor.Resources;
using Autodesk.AutoCAD.DatabaseServices;

namespace Rendarex.SelneLor.Model
{
    public class Table
    {
        public string TableName { get; set; }
        private List<Column> columns;

        public int ColumnCount { get { return columns.Count; } }
        public int RowCount { get { return columns.Count > 0 ? columns[0].Size : 0; } }
        public Cell this[int columnIndex, int rowIndex]
        {
            get { return columns[columnIndex][rowIndex]; }
        }
        public Column this[int columnIndex]
        {
            get { return columns[columnIndex]; }
        }
        public Cell this[string columnName, int rowIndex]
        {
            get 
            {
                // Linear search: with duplicate names the first column wins, and an unknown name
                // throws rather than returning null.
                Column col = columns.FirstOrDefault(x => x.Name == columnName);
                if(col != null)
                {
                    return col[rowIndex];
                }

                throw new Exception(string.Format(Errors.ColumnNameNotExist, columnName));
            }
        }


        public string[,] Content => GetContent();

        public Table(string tableName)
        {
            columns = new List<Column>();
            TableName = tableName;
        }

        /// <summary>
        /// The headers become row 0 of the data, so RowCount includes them; headers must have one
        /// entry per column or AddRow throws.
        /// </summary>
        public Table(string tableName, string[] columnNames, string[] headers) : this(tableName)
        {
            for (int i = 0; i < columnNames.Length; i++)
            {
                AddColumn(columnNames[i]);
            }

            AddRow(headers);
        }

        /// <summary>
        /// size must have at least as many entries as columnNames, each giving that column's width.
        /// </summary>
        public Table(string tableName, string[] columnNames, string[] headers, double[] size) : this(tableName)
        {
            for (int i = 0; i < columnNames.Length; i++)
            {
                AddColumn(columnNames[i], size[i]);
            }

            AddRow(headers);
        }


        public void AddColumn(string columnName, double columnWidth = 100)
        {
            columns.Add(new Column(columns.Count, columnName, columnWidth));
        }

        public void AddRow(params string[] values)
        {
            if(values.Length == columns.Count)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    columns[i].Add(values[i]);
                }
            }else
            {
                throw new Exception(Errors.InvalidNumberOfFields);
            }
        }

        private string[,] GetContent()
        {
            // Indexed [column, row], not row by row: 7 columns and 3 rows give a string[7, 3].
            string[,] content = new string[ColumnCount, RowCount];
            for (int i = 0; i < content.GetLength(0); i++)
            {
                for (int j = 0; j < content.GetLength(1); j++)
                {
                    content[i, j] = this[i, j].Value;
                }
            }

            return content;
        }
    }
}
