/*
 * Points DeclaracaoProponente at fensator.proponente_declaracao; all further mapping is inherited
 * from the FileMap base class.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings
{
    public class DeclaracaoProponenteMap : FileMap<DeclaracaoProponente>
    {
        public DeclaracaoProponenteMap()
        {
            Schema("fensator");
            Table("proponente_declaracao");
        }
    }
}
