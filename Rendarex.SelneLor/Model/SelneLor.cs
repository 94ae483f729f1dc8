/*
 * Builds AutoCAD drawing content from four parts: a small cell and column data model, a Table
 * entity filled from a data table under a merged title row, named layers created through a
 * transaction wrapper, and a labeled coordinate grid drawn as lines, points, plus marks or
 * crosses. AutoCADTable and GridUTM each create their AutoCADLayer during construction and put
 * every entity they draw on it. They read the active document while being built, so a drawing must
 * be open before either is constructed. Finished entities go to Drawer.Entity, and sizes, label
 * formats, layer names and the grid style come from App_Constants.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Rendarex.SelneLor.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using Rendarex.SelneLor.Runtime;
using Rendarex.SelneLor.Control;
using StringUtility = Rendarex.SelneLor.Control.StringUtility;
using Transactions = Rendarex.SelneLor.Control.Transactions;

namespace Rendarex.SelneLor.Model
{
    /// <summary>
    /// Table defaults: text size and table style are copied from the active document's database at
    /// construction, so an open document is required. Color builds a new ByLayer color with index 8
    /// on every read.
    /// </summary>
    public class AcadTableStyle 
    {
        // Properties
        public Color Color { get { return Color.FromColorIndex(ColorMethod.ByLayer, 8); } }
        public double TextSize;
        public ObjectId Style;

        // Constructors
        public AcadTableStyle()
        {
            TextSize = Application.DocumentManager.MdiActiveDocument.Database.Textsize;
            Style = Application.DocumentManager.MdiActiveDocument.Database.Tablestyle;
        }


    } 
    /// <summary>
    /// Wraps one layer: the constructor validates the name and creates the layer in the active
    /// database in one step, keeping its name, color and ObjectId.
    /// </summary>
    public class AutoCADLayer
    {
        #region Fields
        private string layName;
        private ObjectId layId;
        private Color layColor;
        #endregion Fields

        #region Properties

        public string InvalidLayerCharacters { get { return "<>\":;?|,='`"; } }
        public string Name { get { return layName; } }
        public Color LayerColor { get { return layColor; } }
        public ObjectId Id { get { return layId; } }

        #endregion Properties

        #region Constructors
        public AutoCADLayer(string name, Color color)
        {
            try
            {                
                // An empty name, or one holding any character from InvalidLayerCharacters, is
                // rejected. That exception, like any failure of the layer transaction, reaches the
                // caller wrapped in a CreateLayer error with the original as its inner exception.
                if(name == string.Empty  || ! StringUtility.IsValid(name,InvalidLayerCharacters.ToArray())) throw new Exception(Errors.LayerName);
                layName = name;
                // The delegate runs inside a transaction that commits on success and aborts on
                // failure. Name and color travel as its object parameters, and the returned
                // ObjectId becomes Id.
                TransactionWrapper<object, ObjectId> layTr = new TransactionWrapper<object, ObjectId>(Transactions.LayerTransactions.CreateLayerTransaction);
                layId = layTr.Run(name, color);
                layColor = color;


            }
            catch (Exception e)
            {
                throw new Exception(Errors.CreateLayer,e);                
            }
        }
        #endregion Constructors

    } 

    /// <summary>
    /// Turns a data table into an AutoCAD Table entity with a merged title row. The constructor
    /// builds the entity, and only Draw places it in the drawing.
    /// </summary>
    public class AutoCADTable
    {
        #region Fields
        public Autodesk.AutoCAD.DatabaseServices.Table EntTable; 
        public AcadTableStyle Tab_Style;
        private AutoCADLayer Layer;
        #endregion Fields
        #region Properties
        public Table Data { get; set; }
        #endregion Properties
        #region Constructors
        /// <summary>
        /// txtSize replaces the database text size read by AcadTableStyle, so 1 applies unless a
        /// caller passes another value.
        /// </summary>
        public AutoCADTable(Table data, double txtSize= 1)
        {
            this.Data = data;
            Tab_Style = new AcadTableStyle();
            Tab_Style.TextSize = txtSize;            
            // InitTable calls the virtual setters from this constructor, so an override runs
            // before any derived constructor body and sees that class's fields still at their
            // defaults.
            InitTable();
        }
        #endregion Constructors
        #region Initialize Table
        private void InitTable() 
        {
            this.EntTable = new Autodesk.AutoCAD.DatabaseServices.Table();
            // One extra row holds the title. For example, data with 3 rows and 4 columns gives a 4
            // by 4 entity, with the title in row 0 and data in rows 1 to 3.
            EntTable.SetSize(Data.RowCount + 1, Data.ColumnCount);          

            SetRowHeight();
            SetColumnWidth();
            SetTitle();
            for (int i = 0; i < Data.RowCount; i++)
                for (int j = 0; j < Data.ColumnCount; j++) AddData(i + 1, j, Data[j, i].Value);
            // Merging runs after all cells are filled, so the title text already sits in the first
            // cell of the merged range.
            SetCellRange();
            EntTable.GenerateLayout();
            // The layer is created last, after layout. Draw reads its name, so Draw relies on the
            // constructor having finished.
            Layer = new AutoCADLayer(App_Constants.LAYER_CC_NAME,App_Constants.LAYER_CC_TABLE_COLOR);
        }
        public virtual void SetRowHeight() 
        {
            // Every row gets the same height, ROW_HEIGHT times the text size; with text size 2,
            // rows are twice ROW_HEIGHT.
            EntTable.SetRowHeight(App_Constants.ROW_HEIGHT * Tab_Style.TextSize);
        }
        public virtual void SetColumnWidth()
        {
            // Widths come from the data's columns by position, so column i of the entity takes
            // Data[i].Width.
            for (int i = 0; i < Data.ColumnCount; i++) EntTable.Columns[i].Width = Data[i].Width;
        }
        private void SetTitle() 
        {
            for (int i = 0; i < Data.ColumnCount; i++) 
            {
                // Only the first cell carries the table name. The rest get empty strings, and
                // SetCellRange merges them into that first cell.
                if (i == 0) AddData(0, 0, Data.TableName);
                else AddData(0, i, string.Empty);
            }
        }
        /// <summary>
        /// Title and data cells both pass through here, so an override changes alignment, text and
        /// height for both alike.
        /// </summary>
        public virtual void AddData(int rowIndex, int colIndex, string value)
        {
            EntTable.Cells[rowIndex, colIndex].Alignment = App_Constants.CELL_ALIGNMENT;
            EntTable.Cells[rowIndex, colIndex].TextString = value;
            EntTable.Cells[rowIndex, colIndex].TextHeight = Tab_Style.TextSize;
        }
        #endregion Initialize Table
        #region Drawing
        public void Draw(Point3d insPoint)
        {
            this.EntTable.Position = insPoint;
            this.EntTable.Layer = Layer.Name;
            // Position and layer must be set before the entity is handed to Drawer.Entity.
            Drawer.Entity(this.EntTable);
        }
        public virtual void SetCellRange()
        {
            // Merges row 0 from column 0 to the last column, ColumnCount - 1.
            this.EntTable.MergeCells(CellRange.Create(EntTable, 0, 0, 0, Data.ColumnCount - 1));
        }
        #endregion Drawing
    }
   
    /// <summary>
    /// Base for rows whose subclasses supply the cell strings through Data and an AutoCAD Handle
    /// through Handle.
    /// </summary>
    public abstract class BasicRow 
    {
        #region Fields
        public int NumOfDecimals;
        public bool UseAzimuth;
        public string Rumbo;
        public string Azimut;
        public double Distancia;
        public double X;
        public double Y;
        public object Parent;
        #endregion Fields
        #region Properties
        public abstract string[] Data { get;}
        public abstract Handle Handle { get; }        
        #endregion Properties
        #region Constructors
        protected BasicRow() { }        
        #endregion Constructors
    } 
  
    /// <summary>
    /// Holds one string value with its row and column positions, which are fixed at construction.
    /// </summary>
    public class Cell 
    {
        #region Fields
        private int rowIdx;
        private int colIdx;
        #endregion Fields
        #region Properties
        public int RowIndex { get { return rowIdx; } }
        public int ColumnIndex { get { return colIdx; } }
        public string Value { get; set; }
        #endregion Properties
        #region Constructors
        public Cell(int rowIndex, int columnIndex, string val = "") 
        {
            this.Value = val;
            this.rowIdx = rowIndex;
            this.colIdx = columnIndex;
        }
        #endregion Constructors
        #region Overrides
        public override string ToString()
        {
            // Column comes before row in the text: a cell at row 0, column 2 holding "abc" prints
            // as C[2,0]: abc.
            return string.Format("C[{0},{1}]: {2}",ColumnIndex,RowIndex,Value);
        }
        #endregion Overrides
    } 

    /// <summary>
    /// An ordered list of cells sharing one column index, with a name and a width that AutoCADTable
    /// reads.
    /// </summary>
    public class Column 
    {
        #region Fields
        public int Index;
        public double Width;
        public string Name;
        public List<Cell> Data;
        #endregion Fields
        #region Indexer
        /// <summary>
        /// Reads by position in the list. An index outside 0 to Size - 1 throws from the List
        /// indexer.
        /// </summary>
        public Cell this[int rowIndex] { get { return Data[rowIndex]; } }
        #endregion Indexer
        #region Properties
        public int Size { get { return Data.Count; } }
        #endregion Properties
        #region Constructors
        public Column(int colIndex, string colName, double columnWidth) 
        {
            Data = new List<Cell>();
            Index = colIndex;
            Name = colName;
            Width = columnWidth;
        }
        #endregion Constructors
        #region Methods
        public Cell Add(string value) 
        {
            // The new cell's row index is the count before adding, so indices run 0, 1, 2 in
            // insertion order. The cell copies Index at this moment, so changing Index later
            // leaves existing cells unchanged.
            var newCell = new Cell(Data.Count, Index, value);
            Data.Add(newCell);
            return newCell;
        }
        #endregion Methods
    }
   
    /// <summary>
    /// Draws a labeled grid of lines or marks with spacing Size starting at Min. The constructor
    /// fixes the row and column counts and snaps Max to whole steps.
    /// </summary>
    public class GridUTM 
    {
        #region Fields
        private int RowCount;
        private int ColumnCount;
        public bool UseXY;
       
        public double Mark_Size;
        public Point3d Min;
        public Point3d Max;
        public double Size;
        public AutoCADLayer Layer;        
        private GridStyleUTM Style;
        #endregion Fields
        #region Constructors
        public GridUTM(Point3d ptMin, Point3d ptMax, double size, bool surpass = false)               
        {
            UseXY = true;
            Min = ptMin;
            Max = ptMax;
            Size = size;
            // The style comes from App_Constants, not from a parameter, so the branch Draw takes
            // is fixed here.
            Style = App_Constants.GRID_STYLE;
            // The grid layer is created in the constructor, so an open document is needed before
            // any drawing.
            Layer = new AutoCADLayer(App_Constants.LAYER_GRID_NAME, App_Constants.LAYER_GRID_COLOR);
            // Counts are rounded spacings of the picked extents. For example, min (0,0), max
            // (1040,560) and size 100 give 10.4 → 10 columns and 5.6 → 6 rows.
            ColumnCount = (int)Math.Round(Math.Abs(ptMax.X - ptMin.X) / size);
            RowCount = (int)Math.Round(Math.Abs(ptMax.Y - ptMin.Y) / size);

            // With surpass set, a row or column is dropped when one more would pass the picked
            // maximum, counting from ptMin.
            if (surpass)
            {
                // With the same numbers, 0 + 7*100 = 700 > 560 drops the rows to 5, and 0 + 11*100
                // = 1100 > 1040 drops the columns to 9.
                if (ptMin.Y + (RowCount + 1) * size > ptMax.Y) RowCount--;
                if (ptMin.X + (ColumnCount + 1) * size > ptMax.X) ColumnCount--;
            }
            // Max is rebuilt from the counts, so the grid always extends toward +X and +Y from
            // ptMin and can end past or short of the picked corner. In the example it becomes
            // (1000,600) without surpass and (900,500) with it, and Z comes from ptMax.
            Max = new Point3d(ptMin.X + (ColumnCount) * size, ptMin.Y + (RowCount) * size, ptMax.Z);
        }
        #endregion Constructors
        #region Drawing
        public void Draw()
        {            
            // A style matching none of the four branches draws nothing.
            if (Style == GridStyleUTM.Lines) DrawAsLines();
            else if (Style == GridStyleUTM.Points) DrawAsPoints();
            else if (Style == GridStyleUTM.Cross) DrawAsCross();
            else if (Style == GridStyleUTM.Plus) DrawAsPlus();
        }
        /// <summary>
        /// The Mark_Size parameter shadows the field of the same name. Zero, the default, falls
        /// back to GRID_SYMBOL_HEIGHT.
        /// </summary>
        private void DrawAsPlus(double Mark_Size = 0)
        {
            string format1, format2;
            GetFormat(out format1, out format2);
            if (Mark_Size == 0) Mark_Size = App_Constants.GRID_SYMBOL_HEIGHT;
            List<Entity> entList = new List<Entity>();
            // Both loops include their upper bound, so 6 rows and 10 columns give 7 by 11 marks.
            for (double i = 0; i <= RowCount; i++)
            {
                double y = Min.Y + i * Size;
                // Each row gets one label at the left edge with rotation 0. Bottom labels are
                // added only while i is 0, rotated a quarter turn.
                AddText(ref entList, string.Format(format1, y), new Point3d(Min.X, y, 0), 0);
                for (double j = 0; j <= ColumnCount; j++)
                {
                    double x = Min.X + j * Size;
                    AddPlus(ref entList, new Point3d(x, y, 0), Mark_Size);
                    if (i == 0) AddText(ref entList, string.Format(format2, x), new Point3d(x, Min.Y, 0), Math.PI / 2d);
                }
            }
            // All entities are handed to Drawer.Entity in one call after the loops.
            Drawer.Entity(entList.ToArray());
        }
        /// <summary>
        /// Same layout as the private overload, but label values are startX or startY plus the step
        /// number times delta, independent of drawn positions. With startY 500 and delta 10, the
        /// row at i = 2 is labeled 520 whatever Size is.
        /// </summary>
        public void DrawAsPlus(double startX, double startY, double delta, double Mark_Size = 0) 
        {
            string format1, format2;
            GetFormat(out format1, out format2);
            if (Mark_Size == 0) Mark_Size = App_Constants.GRID_SYMBOL_HEIGHT;
            List<Entity> entList = new List<Entity>();
            for (double i = 0; i <= RowCount; i++)
            {
                double IdValue = startY + i * delta;
                double y = Min.Y + i * Size;
                AddText(ref entList, string.Format(format1, IdValue), new Point3d(Min.X, y, 0), 0);
                for (double j = 0; j <= ColumnCount; j++)
                {
                    double value = startX + j * delta;
                    double x = Min.X + j * Size;
                    AddPlus(ref entList, new Point3d(x, y, 0), Mark_Size);
                    if (i == 0) AddText(ref entList, string.Format(format2, value), new Point3d(x, Min.Y, 0), Math.PI / 2d);
                }
            }
            Drawer.Entity(entList.ToArray());
        }       
        /// <summary>
        /// Same layout as DrawAsPlus, with a diagonal cross at each node instead.
        /// </summary>
        private void DrawAsCross(double Mark_Size = 0)
        {
            string format1, format2;
            GetFormat(out format1, out format2);
            if (Mark_Size == 0) Mark_Size = App_Constants.GRID_SYMBOL_HEIGHT;
            List<Entity> entList = new List<Entity>();
            for (double i = 0; i <= RowCount; i++)
            {
                double y = Min.Y + i * Size;
                AddText(ref entList, string.Format(format1, y), new Point3d(Min.X, y, 0), 0);
                for (double j = 0; j <= ColumnCount; j++)
                {
                    double x = Min.X + j * Size;
                    AddCross(ref entList, new Point3d(x, y, 0), Mark_Size);
                    if (i == 0) AddText(ref entList, string.Format(format2, x), new Point3d(x, Min.Y, 0), Math.PI / 2d);
                }
            }
            Drawer.Entity(entList.ToArray());
        }        
        private void DrawAsPoints() 
        {
            string format1, format2;
            GetFormat(out format1, out format2);
            List<Entity> entList = new List<Entity>();
            for (int i = 0; i <= RowCount; i++)
            {
                double y = Min.Y + (i * Size);
                AddText(ref entList, string.Format(format1, y), new Point3d(Min.X, y, 0), 0);
                for (int j = 0; j <= ColumnCount; j++)
                {
                    double x = Min.X + (j * Size);
                    // One DBPoint per node on the grid layer; no mark size applies here.
                    var pt = new DBPoint(new Point3d(x, y, 0));
                    pt.Layer = Layer.Name;
                    entList.Add(pt);
                    if (i == 0) AddText(ref entList, string.Format(format2, x), new Point3d(x, Min.Y, 0), Math.PI / 2d);
                }
            }
            Drawer.Entity(entList.ToArray());
        }
        /// <summary>
        /// Draws RowCount + 1 horizontal and ColumnCount + 1 vertical lines spanning Min to the
        /// snapped Max, each with one label.
        /// </summary>
        private void DrawAsLines()
        {
            string format1, format2;
            GetFormat(out format1, out format2);
            List<Entity> entList = new List<Entity>();
            Line lin;
            for (int i = 0; i <= RowCount; i++) 
            {
                double y = Min.Y + (i * Size);
                AddText(ref entList, string.Format(format1, y), new Point3d(Min.X, y, 0),0);
                lin = new Line(new Point3d(Min.X, y, 0), new Point3d(Max.X, y, 0));
                lin.Layer = Layer.Name;
                entList.Add(lin);
            }
            for (int i = 0; i <= ColumnCount; i++)
            {
                double x = Min.X + (i * Size);
                AddText(ref entList, string.Format(format2, x), new Point3d(x,Min.Y, 0), Math.PI / 2d);
                lin = new Line(new Point3d(x, Min.Y, 0), new Point3d(x, Max.Y, 0));
                lin.Layer = Layer.Name;
                entList.Add(lin);
            }
            Drawer.Entity(entList.ToArray());
        }
        #endregion Drawing


        #region Auxiliar Methods
        /// <summary>
        /// format1 labels the vertical axis and format2 the horizontal one. UseXY, set true in the
        /// constructor, picks the X/Y formats over the N/E formats.
        /// </summary>
        private void GetFormat(out string format1, out string format2)
        {            
            if (UseXY)
            {
                format1 = App_Constants.Y_AXIS_FORMAT;
                format2 = App_Constants.X_AXIS_FORMAT;
            }
            else
            {
                format1 = App_Constants.N_AXIS_FORMAT;
                format2 = App_Constants.E_AXIS_FORMAT;
            }
        }
        private void AddText(ref List<Entity> entList, string txtString,Point3d insPt,double rotation = 0)
        {
            var txt = new DBText();
            txt.TextString = txtString;
            txt.Position = insPt;
            txt.Rotation = rotation;
            // Text height scales with grid spacing, Size times TEXT_HEIGHT, not with the mark
            // size.
            txt.Height = Size * App_Constants.TEXT_HEIGHT;
            txt.Layer = Layer.Name;
            entList.Add(txt);
        }
        /// <summary>
        /// Adds a horizontal and a vertical line of length size, both centered on insPt and placed
        /// on the grid layer.
        /// </summary>
        public void AddPlus(ref List<Entity> entList, Point3d insPt,double size)
        {
            Point3d lineStart, lineEnd;

            lineStart = new Point3d(insPt.X - size / 2d, insPt.Y, insPt.Z);
            lineEnd = new Point3d(insPt.X + size / 2d, insPt.Y, insPt.Z);
            Line lin = new Line(lineStart, lineEnd);
            lin.Layer = Layer.Name;
            entList.Add(lin);

            lineStart = new Point3d(insPt.X, insPt.Y - size / 2d, insPt.Z);
            lineEnd = new Point3d(insPt.X, insPt.Y + size / 2d, insPt.Z);
            lin = new Line(lineStart, lineEnd);
            lin.Layer = Layer.Name;
            entList.Add(lin);        
        }
        public void AddCross(ref List<Entity> entList, Point3d insPt,double size)
        {
            Point3d lineStart, lineEnd;            
            // The factor cos(π/4) ≈ 0.7071 sets each diagonal's end offsets so each diagonal has
            // length size. For size 2, the ends sit ±0.7071 from insPt on both axes.
            lineStart = new Point3d(insPt.X + Math.Cos(Math.PI * 0.25) * (-1 * size) / 2d, insPt.Y + Math.Cos(Math.PI * 0.25) * size / 2, insPt.Z);
            lineEnd = new Point3d(insPt.X + Math.Cos(Math.PI * 0.25) * size / 2d, insPt.Y + Math.Cos(Math.PI * 0.25) * (-1 * size) / 2, insPt.Z);
            Line lin = new Line(lineStart, lineEnd);
            lin.Layer = Layer.Name;
            entList.Add(lin);
            lineStart = new Point3d(insPt.X + Math.Cos(Math.PI * 0.25) * (-1 * size) / 2d, insPt.Y + Math.Cos(Math.PI * 0.25) * (-1 * size) / 2, insPt.Z);
            lineEnd = new Point3d(insPt.X + Math.Cos(Math.PI * 0.25) * size / 2d, insPt.Y + Math.Cos(Math.PI * 0.25) * size / 2, insPt.Z);
            lin = new Line(lineStart, lineEnd);
            lin.Layer = Layer.Name;
            entList.Add(lin);           
        }
        #endregion Auxiliar Methods
    } 
    /// <summary>
    /// Settings shared by subclasses, which implement ValidateEst and ValidatePV to return a
    /// Point3d for a given point.
    /// </summary>
    public abstract class OptionsCC 
    {
        #region Public Fields

        public int TextSize;
        public int VertexStartIndex;
        public bool IsAzimuth;
        public Point3d PtEst;
        public Point3d PtPV;
        public bool NextDirection;
        public int PtEstIndex;
        public bool EnableVertexTagging;
        public int NumOfDecimals;
        #endregion Public Fields
        #region Constructors

        protected OptionsCC() { }

        #endregion Constructors
        #region Abstract Methods (Options)
        public abstract Point3d ValidateEst(Point3d point3d);
        public abstract Point3d ValidatePV(Point3d point3d);
        #endregion Abstract Methods (Options)

    }
}
