/*
 * Binds DeclaracaoProprietarioIntelectual to the declaracao_proprietario_intelectual table. It
 * declares no columns of its own, so any mapped columns come from the FileMap base class.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    /// <summary>
    /// Mapeamento de Entidades DeclaracaoProprietarioIntelectual
    /// </summary>
    public class DeclaracaoProprietarioIntelectualMap:FileMap<DeclaracaoProprietarioIntelectual>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public DeclaracaoProprietarioIntelectualMap()
        {
            Schema("fensator");
            Table("declaracao_proprietario_intelectual");
        }
    }
}
