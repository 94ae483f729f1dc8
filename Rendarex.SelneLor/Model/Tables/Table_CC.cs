/*
 * Builds the AutoCAD table for the bearing-and-distance listing from a CC_Options. CreateTableData
 * assembles the text as a header row, a sub-header row, one row per CC_Row and a final area row,
 * and passes it to the base class with the options' text size. The two overrides merge header
 * cells and size the seven columns.
 */
using Rendarex.SelneLor.Model.CC;
using Rendarex.SelneLor.Resources;
using Autodesk.AutoCAD.DatabaseServices;

namespace Rendarex.SelneLor.Model.Tables {
    public class Table_CC : AutoCADTable {
        public Table_CC(CC_Options opt) : base(CreateTableData(opt), opt.TextSize) { }

        #region Columns configuration

        public override void SetCellRange()
        {
            base.SetCellRange(); 

            // Row 1 holds the headers and row 2 the sub-headers: the side header spans EST and PV,
            // the coordinates header spans Y and X, and the bearing, distance and vertex headers
            // span both rows.
            EntTable.MergeCells(CellRange.Create(EntTable, 1, 0, 1, 1));
            EntTable.MergeCells(CellRange.Create(EntTable, 1, 5, 1, 6));

            EntTable.MergeCells(CellRange.Create(EntTable, 1, 2, 2, 2));
            EntTable.MergeCells(CellRange.Create(EntTable, 1, 3, 2, 3));
            EntTable.MergeCells(CellRange.Create(EntTable, 1, 4, 2, 4));

            // The area text spans all seven columns of the last row.
            EntTable.MergeCells(CellRange.Create(EntTable, EntTable.Rows.Count - 1, 0, EntTable.Rows.Count - 1, 6));
        }

        public override void SetColumnWidth()
        {
            // Widths scale with text size, 124 text heights in total; at 2.5 each coordinate
            // column is 75 wide.
            EntTable.Columns[0].Width = 10 * Tab_Style.TextSize;
            EntTable.Columns[1].Width = 10 * Tab_Style.TextSize;
            EntTable.Columns[2].Width = 22 * Tab_Style.TextSize;
            EntTable.Columns[3].Width = 12 * Tab_Style.TextSize;
            EntTable.Columns[4].Width = 10 * Tab_Style.TextSize;
            EntTable.Columns[5].Width = 30 * Tab_Style.TextSize;
            EntTable.Columns[6].Width = 30 * Tab_Style.TextSize;
        }
        #endregion

        private static Table CreateTableData(CC_Options opt)
        {
            string[] dtHead = { "Column1A", "Column1B", "Column2", "Column3", "Column4", "Column5A", "Column5B" };
            // Empty strings fill the second half of the cells that SetCellRange merges.
            string[] headers = { CC_Res.Column_Lado, string.Empty, opt.IsAzimuth ? CC_Res.Column_Azimut : CC_Res.Column_Rumbo, CC_Res.Column_Distance, CC_Res.Column_Vertex, CC_Res.Column_Coords, string.Empty };
            Table tData = new Table(CC_Res.Title, dtHead, headers);

            tData.AddRow(CC_Res.SubColumn_Est, CC_Res.SubColumn_PV, string.Empty, string.Empty, string.Empty,  CC_Res.SubColumn_Y, CC_Res.SubColumn_X);

            var data = opt.ProcessPolyline();
            foreach (CC_Row row in data)
            {
                tData.AddRow(row.Data);
            }

            tData.AddRow(opt.AreaFormatted, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

            return tData;
        }

    }
}
