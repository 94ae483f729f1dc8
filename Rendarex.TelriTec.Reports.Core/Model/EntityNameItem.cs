/*
 * Pairs an entity with the name shown for it, plus an optional Extra value; ToString returns that
 * name.
 */
using Autodesk.Aec.DatabaseServices;

namespace Rendarex.TelriTec.Reports.Core.Model
{
    public class EntityNameItem
    {
        public string Name;

        public Entity Entity;

        public object Extra;

        public override string ToString()
        {
            return Name;
        }
    }
}
