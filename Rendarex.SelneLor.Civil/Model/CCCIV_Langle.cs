using System.Globalization;
using Rendarex.SelneLor.Civil.Resources;
using Rendarex.SelneLor.Model;
using Rendarex.SelneLor.Runtime;

namespace Rendarex.SelneLor.Civil.Model
{
    public class CCCIV_Langle
    {

        public CCCIV_Langle()
        {
            // The region is fixed to Chile_Paraguay_Uruguay, so es-CL is always the culture used by the three resource
            // classes.
            var culture = SelectLanguage(App_Constants.CURRENT_REGION);
            Notices.Culture = culture;
            CC_Aligment_Res.Culture = culture;
            UI_CCAlignment_Dialog.Culture = culture;

        }
        private CultureInfo SelectLanguage(ResourceRegion reg)
        {
            switch (reg)
            {
                // Every listed region maps to a Spanish culture. Unlisted regions
                // fall back to es-MX.
                case ResourceRegion.Argentina: return new CultureInfo("es-AR");
                case ResourceRegion.Colombia: return new CultureInfo("es-CO");
                case ResourceRegion.Panama: return new CultureInfo("es-PA");
                case ResourceRegion.Chile_Paraguay_Uruguay: return new CultureInfo("es-CL");
                case ResourceRegion.CAC: return new CultureInfo("es");
                default: return new CultureInfo("es-MX");
            }
        }


    }
}
