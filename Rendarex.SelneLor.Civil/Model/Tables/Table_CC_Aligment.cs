/*
 * Builds an AutoCAD table from CC_Aligment_Options. CreateTableData runs before the base
 * constructor and produces a Table with a title, a seven-column header row, a sub-header row, one
 * row per item from opt.ProcessAligment and a final row holding opt.LengthFormatted. The overrides
 * then shape the AutoCADTable base through cell merges, row height, column widths and per-cell
 * text, all scaled by Tab_Style.TextSize.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Rendarex.SelneLor.Model;
using Rendarex.SelneLor.Runtime;
using Rendarex.SelneLor.Civil.Resources;
using Table = Rendarex.SelneLor.Model.Table;

namespace Rendarex.SelneLor.Civil.Model.Tables
{
    public class Table_CC_Aligment : AutoCADTable
    {
        public Table_CC_Aligment(CC_Aligment_Options opt)
            : base(CreateTableData(opt), opt.TextSize)
        {
        }
        public override void SetCellRange()
        {
            base.SetCellRange();
            // Row 1 is taken as the header row and row 2 as the sub-header row. Column1A/Column1B
            // and Column5A/Column5B share one header cell, since their second header text is
            // empty. Columns 2 to 4, whose sub-header cells are empty, span both rows.
            EntTable.MergeCells(CellRange.Create(EntTable, 1, 0, 1, 1));
            EntTable.MergeCells(CellRange.Create(EntTable, 1, 5, 1, 6));
            EntTable.MergeCells(CellRange.Create(EntTable, 1, 2, 2, 2));
            EntTable.MergeCells(CellRange.Create(EntTable, 1, 3, 2, 3));
            EntTable.MergeCells(CellRange.Create(EntTable, 1, 4, 2, 4));
            // The last row has LengthFormatted in column 0 and blanks elsewhere, so it is merged
            // across all seven columns.
            EntTable.MergeCells(CellRange.Create(EntTable, EntTable.Rows.Count - 1, 0, EntTable.Rows.Count - 1, 6));
        }
        public override void SetRowHeight()
        {
            // Every row gets the same height of five times the text size, so a text size of 2.5
            // gives 12.5.
            EntTable.SetRowHeight(5 * Tab_Style.TextSize);
        }
        public override void AddData(int rowIndex, int colIndex, string value)
        {
            // Alignment and text height are set on each cell as its text is written.
            EntTable.Cells[rowIndex, colIndex].Alignment = App_Constants.CELL_ALIGNMENT;
            EntTable.Cells[rowIndex, colIndex].TextString = value;
            EntTable.Cells[rowIndex, colIndex].TextHeight = Tab_Style.TextSize;
        }
        public override void SetColumnWidth()
        {
            // The factors sum to 171, so with a text size of 2 the table is 342 wide.
            EntTable.Columns[0].Width = 22 * Tab_Style.TextSize;
            EntTable.Columns[1].Width = 22 * Tab_Style.TextSize;
            EntTable.Columns[2].Width = 30 * Tab_Style.TextSize;
            EntTable.Columns[3].Width = 15 * Tab_Style.TextSize;
            EntTable.Columns[4].Width = 22 * Tab_Style.TextSize;
            EntTable.Columns[5].Width = 30 * Tab_Style.TextSize;
            EntTable.Columns[6].Width= 30 * Tab_Style.TextSize;
        }
        static Table CreateTableData(CC_Aligment_Options opt)
        {
            // colKeys and colData must stay seven entries each to match the seven widths and merge
            // ranges. The header of column 2 switches on opt.IsAzimuth.
            string[] colKeys = { "Column1A", "Column1B", "Column2","Column3","Column4","Column5A","Column5B" };
            string[] colData = {
                                  Resources.CC_Aligment_Res.Column_Lado,String.Empty,
                                  opt.IsAzimuth ? Resources.CC_Aligment_Res.Column_Azimut: Resources.CC_Aligment_Res.Column_Rumbo,
                                  Resources.CC_Aligment_Res.Column_Distance,
                                  Resources.CC_Aligment_Res.Column_Vertex,
                                  Resources.CC_Aligment_Res.Column_Coords,String.Empty };
            Table data = new Table(Resources.CC_Aligment_Res.Title, colKeys, colData);
            data.AddRow(new string[] { Resources.CC_Aligment_Res.SubColumn_Est,Resources.CC_Aligment_Res.SubColumn_PV,
                String.Empty,String.Empty,String.Empty,Resources.CC_Aligment_Res.SubColumn_Y,Resources.CC_Aligment_Res.SubColumn_X});
            try
            {
                // Each item's Data becomes one row between the sub-header and the length row, in
                // the order ProcessAligment returns them.
                var processed = opt.ProcessAligment();
                foreach (var item in processed)
                {
                    data.AddRow(item.Data);
                }
                data.AddRow(new string[] { opt.LengthFormatted,String.Empty,
               String.Empty,String.Empty,String.Empty,String.Empty,String.Empty});
                return data;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}
