/*
 * Maps EstimativaReceita to the estimativa_receita table, storing a Produto and its Valor in
 * columns of the same names.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    public class EstimativaReceitaMap : EntityMap<EstimativaReceita>
    {
        public EstimativaReceitaMap()
        {
            Schema("fensator");
            Table("estimativa_receita");

            Map(x => x.Produto, "produto");
            Map(x => x.Valor, "valor");
        }
    }
}
