/*
 * Maps CriterioAvaliacao onto fensator.criterio_avaliacao, with Nome, Descricao and Peso each
 * stored in the lower-case column of the same name.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings
{
    public class CriterioAvaliacaoMap : EntityMap<CriterioAvaliacao>
    {
        public CriterioAvaliacaoMap()
        {
            Schema("fensator");
            Table("criterio_avaliacao");
            Map(x => x.Nome, "nome");
            Map(x => x.Descricao, "descricao");
            Map(x => x.Peso, "peso");
        }
    }
}
