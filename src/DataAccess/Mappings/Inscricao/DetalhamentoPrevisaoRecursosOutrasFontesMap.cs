/*
 * Maps DetalhamentoPrevisaoRecursosOutrasFontes to the
 * detalhamento_previsao_recursos_outras_fontes table. It uses one column per property:
 * RecursosPropriosProponente, ReceitaPrevista, OutraFonteApoiadora and ValorOutraFonteApoiadora.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    public class DetalhamentoPrevisaoRecursosOutrasFontesMap : EntityMap<DetalhamentoPrevisaoRecursosOutrasFontes>
    {
        public DetalhamentoPrevisaoRecursosOutrasFontesMap()
        {
            Schema("fensator");
            Table("detalhamento_previsao_recursos_outras_fontes");

            Map(x => x.RecursosPropriosProponente, "recursos_proprios_proponente");
            Map(x => x.ReceitaPrevista, "receita_prevista");
            Map(x => x.OutraFonteApoiadora, "outra_fonte_apoiadora");
            Map(x => x.ValorOutraFonteApoiadora, "valor_outra_fonte_apoiadora");
        }
    }
}
