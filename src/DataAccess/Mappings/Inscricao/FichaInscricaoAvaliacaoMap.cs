/*
 * Maps FichaInscricaoAvaliacao to ficha_inscricao_avaliacao. It holds NotaFinal, the Classificado
 * flag, the evaluating user and date, and Recurso and reply data. It also owns its per-criterion
 * rows, mapped in FichaInscricaoAvaliacaoCriterioMap.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    public class FichaInscricaoAvaliacaoMap : EntityMap<FichaInscricaoAvaliacao>
    {
        public FichaInscricaoAvaliacaoMap()
        {
            Schema("fensator");
            Table("ficha_inscricao_avaliacao");

            Map(x => x.NotaFinal, "nota_final");
            Map(x => x.Recurso, "recurso").Length(int.MaxValue);
            Map(x => x.UsuarioRecurso, "usuario_recurso");
            Map(x => x.DataRecurso, "data_recurso");
            Map(x => x.RespostaRecurso, "resposta_recurso").Length(int.MaxValue);
            Map(x => x.UsuarioRespostaRecurso, "usuario_resposta_recurso");
            Map(x => x.DataRespostaRecurso, "data_resposta_recurso");
            Map(x => x.Classificado, "classificado");
            Map(x => x.UsuarioAvaliacao, "usuario_avaliacao");
            Map(x => x.DataAvaliacao, "data_avaliacao");
            // Conselheiro and Parecerista are mapped as plain values in id_ columns, not as entity
            // references, so no related entity is loaded for them.
            Map(x => x.Conselheiro, "id_conselheiro");
            Map(x => x.Parecerista, "id_parecerista");

            // AllDeleteOrphan saves and deletes criteria together with the evaluation, and also
            // deletes any criterion removed from the collection.
            HasMany(x => x.CriteriosAvaliacao).KeyColumn("id_avaliacao").Cascade.AllDeleteOrphan();
        }
    }
}
