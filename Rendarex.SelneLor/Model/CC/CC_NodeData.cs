/*
 * Declares an empty class that carries no fields or behaviour.
 */
namespace Rendarex.SelneLor.Model.CC
{
    public class CC_NodeData
    {
        public CC_NodeData()
        {
        }
    }
}
