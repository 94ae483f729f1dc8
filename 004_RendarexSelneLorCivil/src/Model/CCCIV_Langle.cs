using System.Globalization;
using Rendarex.SelneLor.Civil.Resources;
using Rendarex.SelneLor.Model;

namespace Rendarex.SelneLor.Civil.Model
{
    public class CCCIV_Langle
    {

        public CCCIV_Langle()
        {
            // The region is fixed to Cl, so es-CL is always the culture used by the three resource
            // classes.
            var culture = SelectLanguage(ResourceRegion.Cl);
            Notices.Culture = culture;
            CC_Aligment_Res.Culture = culture;
            UI_CCAlignment_Dialog.Culture = culture;

        }
        private CultureInfo SelectLanguage(ResourceRegion reg)
        {
            switch (reg)
            {
                // Every listed region maps to a Spanish culture, En included. Unlisted regions
                // fall back to es-MX.
                case ResourceRegion.En: return new CultureInfo("es-AR");
                case ResourceRegion.Co: return new CultureInfo("es-CO");
                case ResourceRegion.Pa: return new CultureInfo("es-PA");
                case ResourceRegion.Cl: return new CultureInfo("es-CL");
                case ResourceRegion.Es: return new CultureInfo("es");
                default: return new CultureInfo("es-MX");
            }
        }


    }
}
