/*
 * Maps the sub-form that the application form references with full cascade; it is saved and
 * deleted through that parent and has no associations of its own.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
	public class GeracaoRendaMap : EntityMap<GeracaoRenda>
	{
		public GeracaoRendaMap()
		{
			Schema("fensator");
			Table("geracao_renda");

			Map(x => x.QuantidadeEmpregadosDiretos, "quantidade_empregados_diretos").Length(int.MaxValue);
			Map(x => x.QuantidadeEmpregadosIndiretos, "quantidade_empregados_indiretos").Length(int.MaxValue);
		}
	}
}
