/*
 * Runs the report commands against the active drawing. Each Summon method opens a transaction
 * through RunTransaction, scans the current space for the objects its window lists, sorts them by
 * name and shows the window modally. The earth cubication path delegates the scan to
 * CollectEarthCubicationSources. SnoopAlignment turns a picked entity's public properties into
 * JSON through GetProperties and copies the text to the clipboard, and PrintReportPath writes an
 * HtmlReport's folder to the command line.
 */
using Rendarex.TelriTec.Reports.Core.View.Windows;
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Aec.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.DatabaseServices;
using Newtonsoft.Json.Linq;
using Documents = Autodesk.AutoCAD.ApplicationServices.Document;
using Models = Rendarex.TelriTec.Reports.Core.Model;
using Rendarex.TelriTec.Reports.Core.Controller.Reports;
using Rendarex.TelriTec.Reports.Core.Model;
using Entity = Autodesk.AutoCAD.DatabaseServices.Entity;
using Object = System.Object;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Rendarex.TelriTec.Reports.Core.Runtime
{
    public static class CommandUtils
    {
        public static void SummonSlopeElementRowReport()
        {
            var document = Application.DocumentManager.MdiActiveDocument;

            // The lambda returns null because no result is used; the type argument Entity only
            // meets RunTransaction's class constraint.
            RunTransaction<Entity>(document, (doc, tr) =>
            {
                var btr = doc.Database.CurrentSpaceId.GetObject(OpenMode.ForRead) as BlockTableRecord;
                var objects = new List<EntityNameItem>();

                foreach (var id in btr)
                {
                    var dbo = id.GetObject(OpenMode.ForRead);

                    if (dbo is Profile profile)
                        objects.Add(new EntityNameItem() { Entity = profile, Name = profile.Name });
                }

                var window = new SlopeElementRowView(objects.OrderBy(x => x.Name));
                // ShowDialog blocks until the window closes, so the window runs while this
                // transaction is open and the commit happens afterwards.
                window.ShowDialog();

                return null;
            });
        }

        public static void SummonRectasCurvesReport()
        {
            var document = Application.DocumentManager.MdiActiveDocument;

            RunTransaction<Entity>(document, (doc, tr) =>
            {
                var btr = doc.Database.CurrentSpaceId.GetObject(OpenMode.ForRead) as BlockTableRecord;
                var objects = new List<EntityNameItem>();

                foreach (var id in btr)
                {
                    var dbo = id.GetObject(OpenMode.ForRead);

                    if (dbo is Alignment alignment)
                        objects.Add(new EntityNameItem() { Entity = alignment, Name = alignment.Name });
                }

                var window = new RectaCurvaRowView(objects.OrderBy(x => x.Name));
                window.ShowDialog();

                return null;
            });
        }

        public static void SummonEarthCubicReport()
        {
            var document = Application.DocumentManager.MdiActiveDocument;

            RunTransaction<Entity>(document, (doc, tr) =>
            {
                var btr = doc.Database.CurrentSpaceId.GetObject(OpenMode.ForRead) as BlockTableRecord;
                var objects = new List<EntityNameItem>();

                PromptDoubleOptions options = new PromptDoubleOptions("Distancia Corte");
                // AllowNone lets the user press Enter without typing a number instead of being
                // prompted again.
                options.AllowNone = true;
                PromptDoubleResult cutDistance = doc.Editor.GetDouble(options);

                var alignments = new List<EntityNameItem>();
                var sampleLineGroups = new List<EntityNameItem>();
                var materialList = new Dictionary<ObjectId, string[]>();
                var massHauls = new Dictionary<ObjectId, EntityNameItem[]>();
                // The five collections are filled in place and then handed to the window; only the
                // three lists are sorted, while the two dictionaries are keyed by sample line
                // group id.
                CollectEarthCubicationSources(btr, objects, alignments, sampleLineGroups, materialList, massHauls);

                var window = new EarthCubicationRowView(objects.OrderBy(x => x.Name), alignments.OrderBy(x => x.Name), sampleLineGroups.OrderBy(x => x.Name), materialList, massHauls);
                window.ShowDialog();

                return null;
            });
        }

        /// <summary>
        /// Gathers from the space what the earth cubication window lists: corridors (into objects),
        /// alignments, sample line groups with their sample lines in station order in Extra, the
        /// material names of each group and the mass haul views drawn from each group.
        /// </summary>
        public static void CollectEarthCubicationSources(BlockTableRecord btr, List<EntityNameItem> objects, List<EntityNameItem> alignments,
            List<EntityNameItem> sampleLineGroups, Dictionary<ObjectId, string[]> materialList, Dictionary<ObjectId, EntityNameItem[]> massHauls)
        {
            // Mass haul views are buffered because they can only be grouped by sample line group
            // after the whole space has been scanned.
            var views = new List<MassHaulView>();

            foreach (var id in btr)
            {
                var dbo = id.GetObject(OpenMode.ForRead);

                if (dbo is Corridor corridor)
                    objects.Add(new EntityNameItem() { Entity = corridor, Name = corridor.Name });
                else if (dbo is Alignment alignment)
                    alignments.Add(new EntityNameItem() { Entity = alignment, Name = alignment.Name });
                else if (dbo is MassHaulView view)
                    views.Add(view);
                else if (dbo is SampleLineGroup group)
                {
                    // Each id is opened read-only in the caller's transaction; an object that is
                    // not a SampleLine becomes a null entry through the as cast.
                    var sampleLines = group.GetSampleLineIds().Cast<ObjectId>().Select(x => x.GetObject(OpenMode.ForRead) as SampleLine).ToList();
                    sampleLineGroups.Add(new EntityNameItem() { Entity = group, Name = group.Name, Extra = sampleLines });
                    // A group without materials is left out, so the window offers "Ninguno" for it.
                    var materials = group.GetQTOMappingNames();
                    if (materials.Length > 0)
                        materialList[group.Id] = materials;
                }
            }

            // GroupBy keeps the order in which groups first appear, and a group with no mass haul
            // view gets no key in massHauls.
            foreach (var byGroup in views.GroupBy(x => x.SampleLineGroupId))
                massHauls[byGroup.Key] = byGroup.Select(x => new EntityNameItem() { Entity = x, Name = x.Name }).ToArray();
        }

        public static void PrintReportPath()
        {
            var ed = Application.DocumentManager.MdiActiveDocument.Editor;

            try
            {
                // The HtmlReport is built only to read its ReportFolder, and the file name passed
                // to it is fixed.
                var report = new HtmlReport("RectasCurvasView.html");
                ed.WriteMessage("Ruta Reportes: {0}", report.ReportFolder);
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.Message);
            }
        }

        public static void SnoopAlignment()
        {
            var ed = Application.DocumentManager.MdiActiveDocument.Editor;
            var props = RunTransaction(Application.DocumentManager.MdiActiveDocument, (doc, tr) =>
            {
                // No allowed class is set on the options, so any entity can be picked, not just an
                // alignment.
                var pso = new PromptEntityOptions("Selecciona un alineamiento");
                var pr = ed.GetEntity(pso);
                // On cancel the lambda returns null, the transaction still commits, and nothing is
                // copied.
                if (pr.Status != PromptStatus.OK) return null;

                var id = pr.ObjectId;
                // The properties are read while the transaction still holds the entity open.
                return GetProperties(null, id.GetObject(OpenMode.ForRead) as Entity);
            });

            if (props != null)
            {
                var propsString = props.ToString();
                ed.WriteMessage("Copiado en el porta papeles");

                System.Windows.Clipboard.SetText(propsString);
            }
        }

        /// <summary>
        /// Mirrors an object's public properties into a JObject. Strings, ints and doubles are
        /// stored as values, and every other value, bool and long included, goes through a
        /// recursive call one level deeper.
        /// </summary>
        public static JObject GetProperties(JObject jObj, object data, int depth = 0)
        {
            if (jObj == null)
                jObj = new JObject();

            // Calls at depths 0, 1 and 2 read properties, while a call at depth 3 returns an empty
            // object, so a property three levels below the entity shows as {}.
            if (depth < 3)
            {
                foreach (var prop in data.GetType().GetProperties())
                {
                    try
                    {
                        // A throwing getter, an indexer, a name that JObject.Add rejects as a
                        // duplicate, or a null value at depth 0 or 1 (its recursive call fails on
                        // GetType) drops only that property; at depth 2 a null yields {}.
                        var propValue = prop.GetValue(data, null);

                        if (propValue is string stringValue)
                            jObj.Add(prop.Name, stringValue);
                        else if (propValue is int intValue)
                            jObj.Add(prop.Name, intValue);
                        else if (propValue is double doubleValue)
                            jObj.Add(prop.Name, doubleValue);
                        else
                            jObj.Add(prop.Name, GetProperties(null, propValue, depth + 1));
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }

            return jObj;
        }

        /// <summary>
        /// Runs task in a new transaction on doc's database and returns its result. The transaction
        /// commits when task returns and is aborted before the exception is rethrown. Objects
        /// opened through tr should not be kept past the return, since the transaction is disposed
        /// by then.
        /// </summary>
        public static T RunTransaction<T>(Documents doc, Func<Documents, Transaction, T> task) where T : class
        {
            var db = doc.Database;
            var returnValue = default(T);

            using (var tr = db.TransactionManager.StartTransaction())
                try
                {
                    returnValue = task(doc, tr);
                    tr.Commit();
                }
                catch (System.Exception ex)
                {
                    tr.Abort();
                    throw ex;
                }

            return returnValue;
        }
    }
}
