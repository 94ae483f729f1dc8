/*
 * Sets the culture used by the Notices, CC_Res, Errors and UI_CC_Dialog resource classes from a
 * region, either the one given or App_Constants.CURRENT_REGION. The Culture properties are static,
 * so constructing this class changes every later lookup in those four resources, while text read
 * earlier keeps the previous culture's wording.
 */
using Rendarex.SelneLor.Resources;
using Rendarex.SelneLor.Runtime;
using System.Globalization;

namespace Rendarex.SelneLor.Model.CC
{
    public class CC_Langle
    {
        public CC_Langle()
        {
            var subCul = SelectLanguage(App_Constants.CURRENT_REGION);

            Notices.Culture = subCul;
            CC_Res.Culture = subCul;
            Errors.Culture = subCul;
            UI_CC_Dialog.Culture = subCul;
        }
        public CC_Langle(ResourceRegion Region)
        {
            var subCul = SelectLanguage(Region);

            Notices.Culture = subCul;
            CC_Res.Culture = subCul;
            Errors.Culture = subCul;
            UI_CC_Dialog.Culture = subCul;
        }

        /// <summary>
        /// Any region not listed here falls back to es-MX, and CAC maps to neutral Spanish rather
        /// than a country-specific culture.
        /// </summary>
        private CultureInfo SelectLanguage(ResourceRegion reg)
        {
            CultureInfo subCul;
            if(reg == ResourceRegion.Argentina)
            {
                subCul = new CultureInfo("es-AR");
            }
            else if(reg == ResourceRegion.Colombia)
            {
                subCul = new CultureInfo("es-CO");
            }
            else if(reg == ResourceRegion.Panama)
            {
                subCul = new CultureInfo("es-PA");
            }
            else if(reg == ResourceRegion.Chile_Paraguay_Uruguay)
            {
                subCul = new CultureInfo("es-CL");
            }
            else if (reg == ResourceRegion.CAC)
            {
                subCul = new CultureInfo("es");
            }
            else
            {
                //Default
                subCul = new CultureInfo("es-MX");
            }

            return subCul;
        }
    }
}
