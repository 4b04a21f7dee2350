/*
 * Maps TipoDocumento onto fensator.tipo_documento. Its descricao column is the text
 * DocumentacaoRepository returns as each document's Nome.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings
{
    public class TipoDocumentoMap : EntityNHMap<TipoDocumento>
    {
        public TipoDocumentoMap()
        {
            Schema("fensator");
            Table("tipo_documento");
            Map(x => x.Descricao, "descricao");
            Map(x => x.TipoPessoa, "tipo_pessoa");
        }
    }
}
