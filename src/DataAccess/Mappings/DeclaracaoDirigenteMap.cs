/*
 * Points DeclaracaoDirigente at fensator.dirigente_declaracao; every other part of the mapping is
 * inherited from FileMap.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings
{
    public class DeclaracaoDirigenteMap : FileMap<DeclaracaoDirigente>
    {
        public DeclaracaoDirigenteMap()
        {
            Schema("fensator");
            Table("dirigente_declaracao");
        }
    }
}
