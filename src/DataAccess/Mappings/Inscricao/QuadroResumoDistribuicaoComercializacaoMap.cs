/*
 * An NHibernate class map with only scalar columns: a description, a total, free-distribution and
 * sale quantities, a unit value and estimated revenues for normal and half-price sales. It
 * declares no references or collections.
 */
using FrameworkWebApi.DataAccess.NH;
using FENSATOR.Entities.Inscricao;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    /// <summary>
    /// Maps the summary table of distribution and sale quantities, each property to a snake_case
    /// column in the fensator schema.
    /// </summary>
    public class QuadroResumoDistribuicaoComercializacaoMap : EntityMap<QuadroResumoDistribuicaoComercializacao>
    {
        public QuadroResumoDistribuicaoComercializacaoMap()
        {
            Schema("fensator");
            Table("quadro_resumo_distribuicao_comercializacao");
            Map(x => x.Descricao).Column("descricao");
            Map(x => x.Total).Column("total");
            // The column name here does not mirror the property name, unlike the other mappings,
            // so renaming either the property or the column means changing this string too.
            Map(x => x.QuantidadeDistribuidaGratuitaSeduce).Column("quantidade_distribuida_gratuita_pelmelix");
            Map(x => x.QuantidadeDistribuidaGratuitaOutros).Column("quantidade_distribuida_gratuita_outros");
            Map(x => x.QuantidadeDisponivelVendaNormal).Column("quantidade_disponivel_venda_normal");
            Map(x => x.QuantidadeDisponivelVendaMeia).Column("quantidade_disponivel_venda_meia");
            Map(x => x.ValorUnitario).Column("valor_unitario");
            Map(x => x.ReceitaEstimadaVendaNormal).Column("receita_estimada_venda_normal");
            Map(x => x.ReceitaEstimadaVendaMeia).Column("receita_estimada_venda_meia");
        }
    }
}
