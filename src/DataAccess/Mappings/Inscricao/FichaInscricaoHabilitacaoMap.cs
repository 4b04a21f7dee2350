/*
 * Maps Habilitacao to the ficha_inscricao_habilitacao table. It keeps the Habilitado flag with
 * MotivoInabilitacao and one date column, Recurso and RespostaRecurso texts with their dates, and
 * separate flags and user columns for the first decision and for the Recurso outcome.
 */
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.Inscricao
{
    public class FichaInscricaoHabilitacaoMap : EntityMap<Habilitacao>
    {
        public FichaInscricaoHabilitacaoMap()
        {
            Schema("fensator");
            Table("ficha_inscricao_habilitacao");

            Map(x => x.Habilitado, "habilitado");
            // These three texts take int.MaxValue length so that long free text is not held to a
            // default column size.
            Map(x => x.MotivoInabilitacao, "motivo_inabilitacao").Length(int.MaxValue);
            Map(x => x.Recurso, "recurso").Length(int.MaxValue);
            Map(x => x.RespostaRecurso, "resposta_recurso").Length(int.MaxValue);
            Map(x => x.DataHabilitacao, "data_habilitacao_inabilitacao");
            Map(x => x.DataRecurso, "data_recurso");
            Map(x => x.DataRespostaRecurso, "data_resposta_recurso");
            Map(x => x.HabilitadoHabilitacao, "habilitado_habilitacao");
            Map(x => x.HabilitadoRecurso, "habilitado_recurso");
            Map(x => x.UsuarioHabilitadoHabilitacao, "usuario_habilitado_habilitacao");
            Map(x => x.UsuarioRespostaRecurso, "usuario_hablitado_recurso");
        }
    }
}
