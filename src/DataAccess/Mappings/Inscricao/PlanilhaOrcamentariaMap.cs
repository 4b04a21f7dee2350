/*
 * Maps one row of the form's PlanilhaOrcamentaria list, saved with the form and deleted when
 * removed from that collection.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
	public class PlanilhaOrcamentariaMap : EntityMap<PlanilhaOrcamentaria>
	{
		public PlanilhaOrcamentariaMap()
		{
			Schema("fensator");
			Table("planilha_orcamentaria");

			Map(x => x.Descricao, "descricao");
			Map(x => x.Quantidade, "quantidade");
			Map(x => x.Unidade, "unidade");
			Map(x => x.QuantidadeUnidade, "quantidade_unidade");
			Map(x => x.ValorUnitario, "valor_unitario");
			// Total is stored in its own column and is not computed here from Quantidade and
			// ValorUnitario.
			Map(x => x.Total, "total");

			// Tipo uses Cascade.None, so it must already exist and is kept when this row is
			// deleted.
			References(x => x.Tipo, "id_tipo_lancamento").Cascade.None();
		}
	}
}
