/*
 * Registers two AutoCAD commands: one draws a coordinate grid and the other opens a modal dialog
 * built with default selection options. In model space the grid command asks for two corners, a
 * spacing and a label format, then draws the grid. In paper space it asks for a viewport, works
 * out the paper-to-model scale from the two diagonals, asks for a spacing, start coordinates and a
 * mark size, then draws plus marks. Both paths create the shared static CC_Langle on first use.
 */
using System;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Rendarex.SelneLor.Model.CC;
using Rendarex.SelneLor.Control;
using Rendarex.SelneLor.Model;
using Rendarex.SelneLor.Resources;
using Rendarex.SelneLor.View;
using Rendarex.SelneLor.Runtime;
using Rendarex.SelneLor.Control.Transactions;


namespace Rendarex.SelneLor
{
    public class Commands
    {
        /// <summary>
        /// Shared by every command call and never reset here, so whichever command runs first
        /// creates it.
        /// </summary>
        static CC_Langle CurrentLangle;
        [CommandMethod(CMD_Constants.CMD_RETICULA)]
        public void CreateGrid()
        {
            CreateGridCMD();
        }

        [CommandMethod(CMD_Constants.CMD_CCPOL_MEX)]
        public void ShowCCGRID()
        {
            CreateShowCC(new CCSelectionOptions());
        }
        public static void CreateGridCMD()
        {

            if (CurrentLangle == null)
            {
                CurrentLangle = new CC_Langle();
            }

            Point3d ptLimInf,ptLimSup, ptLimInfViewPort, ptLimSupViewPort;
            double dbSpace;
            if (IsModelSpace() == true)
            {
                Picker picker = new Picker(Notices.SelPt_BottomLeft);
                // The && chain stops at the first prompt that fails, so cancelling any prompt
                // draws nothing. The second corner is picked relative to the first.
                if (picker.Point(out ptLimInf) && picker.Point(ptLimInf, out ptLimSup, Notices.SelPt_TopRight) && picker.DoubleNumber(out dbSpace, Notices.SelGridSpace, App_Constants.DEFAULT_GRID_SIZE))
                {
                    GridUTM grid = new GridUTM(ptLimInf, ptLimSup, dbSpace);
                    string result;
                    if (picker.KeyWords(out result, Notices.FormatXY, Notices.FormatNE, Notices.SelFormat))
                    {
                        // If the keyword prompt fails, UseXY keeps the value GridUTM gave it.
                        grid.UseXY = result != Notices.FormatNE;
                    }
                    grid.Draw();
                }
            }
            else
            {
                Picker picker = new Picker(Notices.SelViewPort);
                Entity ent;
                if (picker.Entity(new Type[] { typeof(Viewport) }, out ent))
                {
                    ptLimInf = ent.GeometricExtents.MinPoint;
                    ptLimSup = ent.GeometricExtents.MaxPoint;
                    CalculateModelSpaceDiagonal(ent as Viewport,out ptLimInfViewPort,out ptLimSupViewPort);
                    double valueFromPlotspace = ptLimInf.DistanceTo(ptLimSup);
                    double valueFromModelspace = ptLimInfViewPort.DistanceTo(ptLimSupViewPort);
                    // Paper units per model unit. For example, a paper diagonal of 100 over a
                    // model diagonal of 1000 gives 0.1.
                    double proportion = valueFromPlotspace / valueFromModelspace;
                    double initialCoordX,initialCoordY;
                    double heightMark;
                    // The default spacing is a tenth of the model width, rounded, so a width of
                    // 1234 gives 123. The start coordinates snap the lower-left model corner to a
                    // multiple of the spacing, so X 5047 with spacing 100 gives 5000. The default
                    // mark size is 5% of the spacing in paper units: 100 × 0.05 × 0.1 = 0.5.
                    if (picker.DoubleNumber(out dbSpace, Notices.SelGridSpace, Math.Round(Math.Abs(ptLimSupViewPort.X - ptLimInfViewPort.X) / 10))
                        && picker.DoubleNumber(out initialCoordX,Notices.InitCoordX,Math.Round(ptLimInfViewPort.X/dbSpace)*dbSpace)
                        && picker.DoubleNumber(out initialCoordY, Notices.InitCoordY, Math.Round(ptLimInfViewPort.Y / dbSpace) * dbSpace)
                        && picker.DoubleNumber(out heightMark, Notices.MarkSize, dbSpace * 0.05 * proportion))
                    {
                        // The grid is laid over the viewport's paper extents with the spacing
                        // scaled to paper units, while DrawAsPlus receives the model-unit spacing
                        // along with the start coordinates.
                        GridUTM grid = new GridUTM(ptLimInf, ptLimSup, dbSpace * proportion,true);
                        grid.DrawAsPlus(initialCoordX, initialCoordY, dbSpace, heightMark);
                    }
                }
            }
        }

        private static void CalculateModelSpaceDiagonal(Viewport viewport,out Point3d ptLimInf, out Point3d ptLimSup)
        {
            var editor = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            // The viewport shows ViewHeight model units over its paper height, centred on ViewCenter.
            double halfHeight = viewport.ViewHeight / 2, halfWidth = halfHeight * viewport.Width / viewport.Height;
            // The width follows the paper aspect ratio. With ViewHeight 200 on a 300×150 viewport,
            // halfHeight is 100 and halfWidth is 200. Z is fixed at 0.
            ptLimInf = new Point3d(viewport.ViewCenter.X - halfWidth, viewport.ViewCenter.Y - halfHeight, 0);
            ptLimSup = new Point3d(viewport.ViewCenter.X + halfWidth, viewport.ViewCenter.Y + halfHeight, 0);

            // Echoes the computed model limits on the command line, rounded to three decimals.
            editor.WriteMessage("\nLimite Inferior y Limite Superior (X):{0:N3}\t{1:N3}", Math.Round(ptLimInf.X, 3), Math.Round(ptLimSup.X, 3));
            editor.WriteMessage("\nLimite Inferior y Limite Superior (Y):{0:N3}\t{1:N3}", Math.Round(ptLimInf.Y, 3), Math.Round(ptLimSup.Y, 3));
        }


        private static bool IsModelSpace()
        {
            // Runs DbTransactions.CheckModelSpace through the wrapper and returns its bool.
            var tr = new TransactionWrapper<object,bool>(DbTransactions.CheckModelSpace);
            return tr.Run();
        }
        // Cuadro de Construccion y Punto Ocupado

        public static void CreateShowCC(SelectionOptions opt)
        {
            // Any exception from building or showing the dialog is written to the command line
            // instead of leaving the command.
            try
            {
                if (CurrentLangle == null)
                {
                    CurrentLangle = new CC_Langle();
                }
                var dialog = new CC_Dialog(opt);

                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(dialog);
            }
            catch (System.Exception e)
            {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(e.Message);
            }
        }
    }
}
