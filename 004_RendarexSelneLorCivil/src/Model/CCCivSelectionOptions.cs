using Rendarex.SelneLor.Model;

namespace Rendarex.SelneLor.Civil.Model
{
    /// <summary>
    /// This adds nothing to SelectionOptions and only gives the Civil commands their own type.
    /// </summary>
    public class CCCivSelectionOptions : SelectionOptions
    {
    }
}
