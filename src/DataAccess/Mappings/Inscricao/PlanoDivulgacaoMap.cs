/*
 * Maps the single sub-form the application form references with full cascade. All four columns are
 * unbounded free text, so this map places no limit or structure on the entries.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    public class PlanoDivulgacaoMap : EntityMap<PlanoDivulgacao>
    {
        public PlanoDivulgacaoMap()
        {
            Schema("fensator");
            Table("plano_divulgacao");

            Map(x => x.PecaDivulgacao, "peca_divulgacao").Length(int.MaxValue);
            Map(x => x.LocalDivulgacao, "local_divulgacao").Length(int.MaxValue);
            Map(x => x.PeriodoExposicao, "periodo_exposicao").Length(int.MaxValue);
            Map(x => x.PublicoAlvo, "publico_alvo").Length(int.MaxValue);
        }
    }
}
