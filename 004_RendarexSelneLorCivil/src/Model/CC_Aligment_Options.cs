using Autodesk.Civil.DatabaseServices;
using Rendarex.SelneLor.Control;
using Rendarex.SelneLor.Model;

namespace Rendarex.SelneLor.Civil.Model
{
    public class CC_Aligment_Options : OptionsCC
    {
        public Alignment Axi;
        /// <summary>
        /// This reads Axi.Length, so Axi must be set first.
        /// </summary>
        public string LengthFormatted => string.Format("LONGITUD: {0:N} m",
            StringUtility.FormatNumber(Axi.Length, NumOfDecimals));
    }
}
