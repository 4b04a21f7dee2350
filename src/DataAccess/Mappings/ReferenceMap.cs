using FrameworkWebApi.Entities;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings
{
    /// <summary>
    /// Binds the reference-year entity to the fensator.referencia table.
    /// </summary>
    public class ReferenceMap : ReferenceMap<Reference>
    {
        public ReferenceMap()
        {
            
            Schema("fensator");
            Table("referencia");
            
        }
    }
}
