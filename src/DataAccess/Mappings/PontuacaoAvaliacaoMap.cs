/*
 * Maps PontuacaoAvaliacao onto fensator.pontuacao_avaliacao, a Nome and Valor pair stored in
 * columns nome and valor.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings
{
    public class PontuacaoAvaliacaoMap : EntityMap<PontuacaoAvaliacao>
    {
        public PontuacaoAvaliacaoMap()
        {
            Schema("fensator");
            Table("pontuacao_avaliacao");
            Map(x => x.Nome, "nome");
            Map(x => x.Valor, "valor");
        }
    }
}
