/*
 * Checks and edits AutoCAD polylines by comparing points with their vertices, and draws entities
 * and labels through transaction wrappers. Validator's extensions find points among a polyline's
 * vertices by index, and treat the last and first vertex as neighbours so an outline wraps around.
 * Drawer builds entities in memory, then passes them to DrawerTransactions methods run by
 * TransactionWrapper or TransactionVoidWrapper, which append them to the current space.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Rendarex.SelneLor.Control.Transactions;
using Rendarex.SelneLor.Model;
using Rendarex.SelneLor.Runtime;
using System;

namespace Rendarex.SelneLor.Control
{
    /// <summary>
    /// Herramientas de validación de vértices o parámetros de un objeto en AutoCAD
    /// </summary>
    public static class Validator
    {
        /// <summary>
        /// Corrobora que el vértice se encuentre en la pl
        /// </summary>
        public static bool IsVertexValid(this Point3d point3d, Polyline pl)
        {
            bool res = false;
            if(pl != null)
            {
                for (int i = 0; i < pl.NumberOfVertices; i++)
                {
                    // IsEqualTo compares with the default geometric tolerance, so a point picked
                    // near a vertex still matches; a null polyline or no match returns false.
                    res = pl.GetPoint3dAt(i).IsEqualTo(point3d);
                    if(res) { break; }
                }
            }
            return res;
        }
        /// <summary>
        /// Cierra la polilínea si el Punto uno es igual al último
        /// </summary>
        public static void ClosePoly(this Polyline pl)
        {
            // The first and last 2D vertices must coincide; ClosePolyline then removes the
            // duplicate last vertex and sets Closed, so (0,0),(5,0),(5,5),(0,0) becomes three
            // vertices, closed.
            if (pl.GetPoint2dAt(0).Equals(pl.GetPoint2dAt(pl.NumberOfVertices - 1)))
            {
                TransactionVoidWrapper<Polyline> trans =
                    new TransactionVoidWrapper<Polyline>(DrawerTransactions.ClosePolyline);
                trans.Run(pl);
            }
            
        }
        /// <summary>
        /// Comprueba si el vertice se encuentra antes o después del punto de validación
        /// </summary>
        public static bool IsNextOrBefore(this Point3d point3d, Point3d valPt, Polyline pl)
        {
            int compIndex = -1;
            int valIndex = -1;

            if (pl != null)
            {
                for (int i = 0; i < pl.NumberOfVertices; i++)
                {
                    // Because of the else, a point equal to valPt only sets compIndex, so two
                    // identical points return false.
                    if(pl.GetPoint3dAt(i).IsEqualTo(point3d))
                    {
                        compIndex = i;
                    }
                    else
                    if (pl.GetPoint3dAt(i).IsEqualTo(valPt) )
                    {
                        valIndex = i;
                    }
                    if (compIndex != -1 && valIndex != -1)
                    {
                        break;
                    }
                }
            }
            bool ok = (compIndex != -1 && valIndex != -1);
            // Wraparound counts the last and first vertices as adjacent: with 4 vertices,
            // compIndex 3 and valIndex 0 is next, while compIndex 0 and valIndex 3 is before.
            var isValNext = compIndex == valIndex - 1|| (compIndex == pl.NumberOfVertices - 1 && valIndex ==0);
            var isValBefore = compIndex-1 == valIndex || (compIndex == 0 && valIndex ==pl.NumberOfVertices - 1);
            return ok && (isValNext || isValBefore);
        }
    }

    /// <summary>
    /// Herramientas de alteración de base de datos en AutoCAD
    /// </summary>
    public class Drawer
    {
        /// <summary>
        /// Dibuja una polilínea de 4 lados con el codigo de capa de value
        /// </summary>
        public static ObjectId BoundingBox(Point3d min, Point3d max, string layerName = "0")
        {
            // The corners run from min, up, across and down, and Z is dropped, so the four
            // vertices trace the rectangle in order.
            Point2d[] points = new Point2d[4]{
                new Point2d( min.X,min.Y),
                new Point2d( min.X,max.Y),
                new Point2d( max.X,max.Y),
                new Point2d( max.X,min.Y)                                                           
                };

            Polyline pline = new Polyline();
            for (int i = 0; i < points.Length; i++)
            {
                pline.AddVertexAt(i, points[i], 0, 0, 0);
            }
            pline.Layer = layerName;
            pline.Closed = true;

            TransactionWrapper<Entity, ObjectIdCollection> trans =
                    new TransactionWrapper<Entity, ObjectIdCollection>(DrawerTransactions.DrawEntityTransaction);
            ObjectIdCollection objIds = trans.Run(pline);
            // Returns ObjectId.Null when nothing was appended.
            return objIds.Count > 0 ? objIds[0] : default(ObjectId);
        }
        internal static ObjectIdCollection Entity(params Entity[] ents)
        {
            TransactionWrapper<Entity, ObjectIdCollection> trans =
                    new TransactionWrapper<Entity, ObjectIdCollection>(DrawerTransactions.DrawEntityTransaction);
            return trans.Run(ents);
        }
        internal static void Tag(Polyline pl, int plStartIndex, bool isNextDirection, int startIndex, double txtHeight)
        {
            if (pl != null)
            {
                // Built before drawing, because the labels are placed on this same layer name.
                new AutoCADLayer(App_Constants.LAYER_CC_LABEL_NAME, App_Constants.LAYER_CC_TXT_COLOR);
                TransactionVoidWrapper<object> trans =
                                new TransactionVoidWrapper<object>(DrawerTransactions.DrawPolylineVertices);
                // DrawPolylineVertices unboxes the arguments by position in this order: startIndex
                // is the first label number and plStartIndex is the first vertex. On four
                // vertices, plStartIndex 2 with the next direction and startIndex 1 labels
                // vertices 2,3,0,1 as 1,2,3,4.
                trans.Run(pl, startIndex, isNextDirection, plStartIndex,txtHeight);
            }
        }
    }

}
