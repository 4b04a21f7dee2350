/*
 * Maps one criterion row of an evaluation to ficha_inscricao_avaliacao_criterio. It holds the
 * justification and date, a Recurso and a reply, each with its user and date, and references to
 * the criterion and the chosen score. FichaInscricaoAvaliacaoMap owns these rows through
 * id_avaliacao.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    public class FichaInscricaoAvaliacaoCriterioMap : EntityMap<FichaInscricaoAvaliacaoCriterio>
    {
        public FichaInscricaoAvaliacaoCriterioMap()
        {
            Schema("fensator");
            Table("ficha_inscricao_avaliacao_criterio");

            // Length(int.MaxValue) lifts the column length, so the long texts in Justificativa,
            // Recurso and RespostaRecurso are not held to a default size.
            Map(x => x.Justificativa, "justificativa").Length(int.MaxValue);
            Map(x => x.DataAvaliacao, "data_avaliacao");
            Map(x => x.Recurso, "recurso").Length(int.MaxValue);
            Map(x => x.UsuarioRecurso, "usuario_recurso");
            Map(x => x.DataRecurso, "data_recurso");
            Map(x => x.RespostaRecurso, "resposta_recurso").Length(int.MaxValue);
            Map(x => x.UsuarioRespostaRecurso, "usuario_resposta_recurso");
            Map(x => x.DataRespostaRecurso, "data_reposta_recurso");

            References(x => x.Criterio, "id_criterio_avaliacao").Cascade.None();
            References(x => x.Pontuacao, "id_pontuacao_avaliacao").Cascade.None();
        }
    }
}
