using Rendarex.SelneLor.Model.CC;

namespace Rendarex.SelneLor.Civil.Model
{
    /// <summary>
    /// This adds nothing to CCSelectionOptions and only gives the Civil commands their own type.
    /// </summary>
    public class CCCivSelectionOptions : CCSelectionOptions
    {
    }
}
