using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Rendarex.SelneLor.Runtime;

namespace Rendarex.SelneLor.Control.Transactions
{
    public class DbTransactions
    {
        #region General
        internal static Entity OpenEntity(Document doc, Transaction tr, params ObjectId[] objIds)
        {

            Entity res = null;
            DBObject dbObj = null;
            // Only the first id is used; an empty or invalid id gives null.
            if (objIds.Length > 0 && objIds[0].IsValid)
            {
                dbObj = objIds[0].GetObject(OpenMode.ForRead);
                if (dbObj is Entity)
                {
                    res = dbObj as Entity;
                }
            }
            return res;
        } 
        #endregion

        internal static bool CheckModelSpace(Document doc, Transaction tr, params object[] trParameters)
        {
            // Case-insensitive compare against the model space record name.
            return ((doc.Database.CurrentSpaceId.GetObject(OpenMode.ForRead) as BlockTableRecord).Name).ToUpper() == BlockTableRecord.ModelSpace.ToUpper();
        }
    }
    
    public class DrawerTransactions
    {
        internal static ObjectIdCollection DrawEntityTransaction(Document doc, Transaction tr, params Entity[] trParameters)
        {
            ObjectIdCollection objCol = new ObjectIdCollection();
            // Entities go into the current space, model or paper, not always model space.
            var currentSpace = doc.Database.CurrentSpaceId.GetObject(OpenMode.ForWrite) as BlockTableRecord;
            foreach (var ent in trParameters)
            {
                objCol.Add(currentSpace.AppendEntity(ent));
                
                tr.AddNewlyCreatedDBObject(ent, true);
            }
            return objCol;
        }

        internal static void DrawPolylineVertices(Document doc, Transaction tr, params object[] trParameters)
        {
            Polyline pl = trParameters[0] as Polyline;
            // The positional casts throw if the caller's argument order or types differ.
            int startIndex = (int) trParameters[1];
            bool isNextDirection = (bool) trParameters[2];
            int plVertexIndex = (int) trParameters[3] ;
            double txtHeight = (double)trParameters[4];
            // Se obtiene el orden de de secuencia de acuerdo a la dirección de lectura en la polilínea
            var ord = GetPolylineVerticesInOrder(pl, plVertexIndex, isNextDirection);
            var currentSpace = doc.Database.CurrentSpaceId.GetObject(OpenMode.ForWrite) as BlockTableRecord;
            // Crea el test para cada vértice
            for (int i = 0; i < ord.Length; i++)
            {
                // Labels count up from startIndex while vertex indices follow the order in ord.
                CreateDBText(tr, currentSpace, (startIndex + i).ToString(), txtHeight, pl.GetPoint3dAt(ord[i]));
            }
        }

        private static void CreateDBText(Transaction tr,BlockTableRecord blkRec,string txtValue,double txtHeight,Point3d insPt)
        {
            DBText txt = new DBText();
            txt.Height = txtHeight;
            // This layer must already exist in the drawing; Tag creates it first.
            txt.Layer = App_Constants.LAYER_CC_LABEL_NAME;
            txt.Position = insPt;
            txt.TextString = txtValue;
            blkRec.AppendEntity(txt);
            tr.AddNewlyCreatedDBObject(txt, true);
        }
        /// <summary>
        /// Genera un paquete de índices ordenados para todos los vípertices en el orden correcto del recorrido de la polilínea
        /// <code>Si es de izquierda a derecha se sigue el orden de la polilínea, contrario se sigue de manera inversa</code>
        /// </summary>
        /// <param name="pl">Polilínea en Autocad</param>
        /// <param name="plIndex">Índice inicial de recorrido sobre la pl</param>
        /// <param name="isNextDirection"> true para incrementar índices, false para decrementar índices</param>
        /// <returns>Arreglo con el orden de índices que recorren en la polilínea</returns>
        public static int[] GetPolylineVerticesInOrder(Polyline pl, int plIndex, bool isNextDirection)
        {
            // Holds exactly one index per vertex.
            int[] indexArr = new int[pl.NumberOfVertices];
            if (isNextDirection)
            {
                for (int i = 0; i < pl.NumberOfVertices; i++)
                {
                    indexArr[i] = plIndex;
                    // With 4 vertices and plIndex 2 going forward, this yields 2,3,4,0 rather than
                    // 2,3,0,1, because the check lets plIndex reach 4 before it wraps.
                    if(plIndex <= pl.NumberOfVertices - 1)
                    { plIndex++; }
                    else
                    {
                        indexArr[i] = 0;
                        plIndex = 1;
                    }
                }
            }
            else
            {
                for (int i = 0; i < pl.NumberOfVertices; i++)
                {
                    indexArr[i] = plIndex;
                    // Going backward, plIndex can reach -1 and be stored before the wrap; for
                    // example, from 1 with 4 vertices this yields 1,0,-1,3.
                    if (plIndex >= 0)
                    { plIndex--; }
                    else
                    {
                        indexArr[i] = pl.NumberOfVertices - 1;
                        plIndex = indexArr[i] - 1;
                    }
                }
            }
            return indexArr;
        }


        /// <summary>
        /// Cierra la polilínea, evalua que el vértice inicial este en el lugar del vértice final,
        /// de otra forma simplemente no la cierra.
        /// </summary>
        internal static void ClosePolyline(Document doc, Transaction tr, params Polyline[] trParameters)
        {
            if (trParameters.Length>0)
            {
                // Reopened for write inside this transaction, because the caller's object may be
                // open only for read.
                Polyline pl = trParameters[0].ObjectId.GetObject(OpenMode.ForWrite) as Polyline;
                // The last vertex duplicates the first, so it is removed before Closed adds the
                // closing segment.
                pl.RemoveVertexAt(pl.NumberOfVertices - 1);
                pl.Closed = true;
            }
        }
    }

    public class LayerTransactions
    {
        #region Creación - Definición de una capa
        public static ObjectId CreateLayerTransaction(Document currentDoc, Transaction tr, params object[] data)
        {
            string LayerName = (string)data[0];
            Autodesk.AutoCAD.Colors.Color LayerColour = (Autodesk.AutoCAD.Colors.Color)data[1];

            ObjectId layerId;
            
            // The table is opened for read and upgraded only when a new layer must be added.
            LayerTable layerTbl = (LayerTable)currentDoc.Database.LayerTableId.GetObject(OpenMode.ForRead);
            LayerTableRecord layerTblRec;

            //Comprobación de creación de capa
            //Si existe devuelve el id de LayerId
            if (layerTbl.Has(LayerName))
            {
                // An existing layer keeps its own colour; LayerColour is used only for new layers.
                layerId = layerTbl[LayerName];
                layerTblRec = layerId.GetObject(OpenMode.ForRead) as LayerTableRecord;
            }
            else
            {
                //Si no existe crea una nueva capa con el id y en la tabla
                layerTbl.UpgradeOpen();
                layerTblRec = new LayerTableRecord();
                layerTblRec.Name = LayerName;
                layerTblRec.Color = LayerColour;

                layerId = layerTbl.Add(layerTblRec);
                tr.AddNewlyCreatedDBObject(layerTblRec, true);
            }
            //regresa el ID de la capa como producto
            return layerId;
        }

        #endregion
    }
}
