using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Rendarex.SelneLor.Model;

namespace Rendarex.SelneLor.Runtime
{
    //Config  const value of the project.
    public static class App_Constants
    {

        // Grid constants
        public const double DEFAULT_GRID_SIZE = 20;                                                                         //default size 
        public const GridStyleUTM GRID_STYLE = GridStyleUTM.Lines;                                                            //lines or points
        public const string LAYER_GRID_NAME = "C-Reticula-UTM";                                                             //name of the grid layer
        /// <summary>
        /// Color is a class, so this is a property that builds a new Color on every read instead of
        /// a const.
        /// </summary>
        public static Color LAYER_GRID_COLOR { get { return Color.FromColorIndex(ColorMethod.ByAci, 8); } }               //layer color
        public const double TEXT_HEIGHT = 0.05;                                                                             //the text size factor

        /// <summary>
        /// N2 means group separators and two decimals in the current culture. Under en-US,
        /// 1234567.891 gives "Y= 1,234,567.89".
        /// </summary>
        public const string Y_AXIS_FORMAT = "Y= {0:N2}";                                                                    //format for y in simple cross
        public const string X_AXIS_FORMAT = "X= {0:N2}";                                                                    //format for x in simple cross
        public const string N_AXIS_FORMAT = "N= {0:N2}";                                                                    //format for north in two labels axes
        public const string E_AXIS_FORMAT = "E= {0:N2}";                                                                    //format for east in two labels axes

        /// <summary>
        /// Static but not const or readonly, so code can change the default mark height at run
        /// time.
        /// </summary>
        public static double GRID_SYMBOL_HEIGHT = 5;                                                                        //Default height of a plus symbol

        // Constants of the Cuadro de Construccion

        public const double ROW_HEIGHT = 3;                              //default
        /// <summary>
        /// {0:N} uses the culture's default number of decimals, not the precision chosen in the
        /// dialog.
        /// </summary>
        public const string AREA_FORMAT = "ÁREA: {0:N} m2";              //format for CC
        public const string LENGTH_FORMAT = "LONGITUD: {0:N} m";
        public const bool SHOW_DEGREE_SECONDS = true;                    //show or not second label in degrees
        public const bool SHOW_DEGREE_DECIMAL_SECONDS = true;            //show or not second decimal in seconds in degrees
        public const CellAlignment CELL_ALIGNMENT = CellAlignment.MiddleCenter;         //align for text in table cell
        public const string LAYER_CC_NAME = "C-ANOT-CUADRO-CONST";         // Layer name.
        public static Color LAYER_CC_TABLE_COLOR { get { return Color.FromColorIndex(ColorMethod.ByAci, 7); } }
        public static Color LAYER_CC_TXT_COLOR { get { return Color.FromColorIndex(ColorMethod.ByAci, 1); } }
        public const string LAYER_CC_LABEL_NAME = "C-ANOT-CC-VERT"; //Layer Names.


        //REGIONAL Configuration Constants Like "ResourceRegion" value.
        public const ResourceRegion CURRENT_REGION = ResourceRegion.Chile_Paraguay_Uruguay;//Set the currect reflection to aply the resource language.
    }
}
