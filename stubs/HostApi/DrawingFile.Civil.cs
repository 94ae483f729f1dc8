// Part of the host stand-in's drawing file: the civil objects, one per line.
//   alignment H LAYER "NAME" STARTSTATION x,y x,y,R[,Ls] ... x,y
//        points of intersection; an inner one may carry an arc radius and a spiral length
//   profile H LAYER "NAME" sta,elev sta,elev,L ... sta,elev
//        vertical PVIs; an inner one may carry a curve: L (symmetric parabola), L1,L2
//        (asymmetric parabola) or L,circular
//   samplelinegroup H LAYER "NAME"
//   sampleline H LAYER "NAME" GROUP_H STATION
//   material GROUP_H "NAME" STATION:CUT:FILL ...     cut and fill areas of a material at the sample lines
//   corridor H LAYER "NAME"
//   masshaulview H LAYER "NAME" GROUP_H
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.AutoCAD.ApplicationServices
{
    internal sealed partial class DrawingFile
    {
        partial void ReadCivilEntry(List<string> t, ref bool done)
        {
            done = true;
            switch (t[0].ToLowerInvariant())
            {
                case "alignment":
                    var pis = new List<Point2d>();
                    var radii = new List<double>();
                    var spirals = new List<double>();
                    foreach (var v in t.Skip(5))
                    {
                        var n = HostConsole.Numbers(v, ',') ?? throw new FormatException("bad intersection " + v);
                        pis.Add(new Point2d(n[0], n[1]));
                        radii.Add(n.Length > 2 ? n[2] : 0);
                        spirals.Add(n.Length > 3 ? n[3] : 0);
                    }
                    Named(t, Alignment.FromIntersections(Num(t[4]), pis, radii, spirals));
                    break;
                case "profile":
                    Named(t, Profile.FromPVIs(t.Skip(4).Select(v => v.Split(',')).ToList()));
                    break;
                case "samplelinegroup": Named(t, new SampleLineGroup()); break;
                case "corridor": Named(t, new Corridor()); break;
                case "sampleline": Named(t, new SampleLine { GroupId = Id(t[4]), Station = Num(t[5]) }); break;
                case "masshaulview": Named(t, new MassHaulView { SampleLineGroupId = Id(t[4]) }); break;
                case "material":
                    var group = (SampleLineGroup)Id(t[1]).Resolve();
                    group.AddMaterial(t[2], t.Skip(3).Select(v => HostConsole.Numbers(v, ':') ?? throw new FormatException("bad areas " + v))
                                             .ToDictionary(n => n[0], n => new[] { n[1], n[2] }));
                    break;
                default: done = false; break;
            }
        }

        private void Named(List<string> t, Aec.DatabaseServices.Entity entity)
        {
            entity.Name = t[3];
            Append(t, entity);
        }

        private ObjectId Id(string handle)
        {
            var id = db.GetObjectId(new Handle(long.Parse(handle, NumberStyles.HexNumber, CultureInfo.InvariantCulture)));
            if (!id.IsValid) throw new FormatException("no object with handle " + handle);
            return id;
        }
    }
}
