// Stand-in of the CAD host's colour type: an index colour with its colour method.
namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod
    {
        ByLayer = 192,
        ByBlock = 193,
        ByAci = 195
    }

    public sealed class Color
    {
        public ColorMethod ColorMethod { get; }
        public short ColorIndex { get; }

        private Color(ColorMethod method, short index) { ColorMethod = method; ColorIndex = index; }

        public static Color FromColorIndex(ColorMethod method, short index) => new Color(method, index);

        public override string ToString() => ColorIndex.ToString();
    }
}
