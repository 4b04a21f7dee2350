/*
 * Maps the summary of publicity pieces to
 * fensator.quadro_resumo_pecas_divulgacao_insercao_credito_fca. Each of its three properties maps
 * to one snake_case column, with no references.
 */
using FrameworkWebApi.DataAccess.NH;
using FENSATOR.Entities.Inscricao;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    public class QuadroResumoPecasDivulgacaoInsercaoCreditoFcaMap : EntityMap<QuadroResumoPecasDivulgacaoInsercaoCreditoFca>
    {
        public QuadroResumoPecasDivulgacaoInsercaoCreditoFcaMap()
        {
            Schema("fensator");
            Table("quadro_resumo_pecas_divulgacao_insercao_credito_fca");
            Map(x => x.Descricao).Column("descricao");
            Map(x => x.TamanhoDuracao).Column("tamanho_duracao");
            Map(x => x.PosicaoLogomarcaFraseApoioFca).Column("posicao_logomarca_frase_apoio_fca");
        }
    }
}
