/*
 * Maps TipoLancamentoPlanilhaOrcamentaria to the tipo_lancamento_planilha_orcamentaria table in
 * the fensator schema, with a single Descricao column and nothing else declared.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    /// <summary>
    /// Mapeamento de Entidades TipoLancamento
    /// </summary>
    public class TipoLancamentoPlanilhaOrcamentariaMap : EntityMap<TipoLancamentoPlanilhaOrcamentaria>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public TipoLancamentoPlanilhaOrcamentariaMap()
        {
            Table("tipo_lancamento_planilha_orcamentaria");
            Schema("fensator");
            Map(x => x.Descricao, "descricao");
        }
    }
}
