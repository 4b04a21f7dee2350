/*
 * Works out which actions the logged-in user may take on an inscription form (FichaInscricao),
 * based on the user name, the user's first role, whether the form is finalized and the edital's
 * current phase. ObtenhaAcoes builds the result in layers, and each later layer can overwrite
 * earlier flags. It starts with base flags from ownership and finalization. Then come
 * administrator overrides, then phase-specific flags when the current phase lists the user's role,
 * and finally which result views the proponente and funcionariofac roles may open. For the
 * proponente role it calls ObterAutorizacaoParaVisualizar, which reads both the phase state and
 * UserHelpper.
 */
using FENSATOR.Models.Inscricao;
using FENSATOR.Entities.Inscricao;
using System.Linq;
using FENSATOR.Entities.Enums;

namespace FENSATOR.Utilities
{
    public struct ProponentePodeVisualizar
    {
        public bool Avaliacao { get; set; }
        public bool Habilitacao { get; set; }
    }

    public static class AcoesFichaInscricaoUsuarioHelper
    {
        public static AcoesFichaInscricaoUsuario ObtenhaAcoes(FichaInscricao ficha)
        {
            // With no user context or no form, every action keeps the default of a new
            // AcoesFichaInscricaoUsuario.
            if (!UserHelpper.HasValue || ficha == null) return new AcoesFichaInscricaoUsuario();
            var usuario = UserHelpper.UserName;
            // Only the first role is used, already lowercased by GetRoles, so a user with several
            // roles is judged by one of them.
            var role = UserHelpper.FirstUserRole;
            // Visualizar example: an unfinalized form owned by the user gives true once the
            // edital's current phase name differs from the Inscricao description; during
            // inscription the owner gets Editar instead.
            var acoes = new AcoesFichaInscricaoUsuario
            {
                BaixarPdf = ficha.FichaFinalizada && (ficha.Proponente.Usuario == usuario || (role=="parecerista" || role=="conselheiro")),
                Excluir = !ficha.FichaFinalizada && ficha.Proponente.Usuario == usuario,
                Visualizar = ficha.FichaFinalizada || (!ficha.FichaFinalizada && ficha.Proponente.Usuario==usuario && ficha.Edital.NomeFaseCorrente != TipoFaseEnum.Inscricao.Descricao)
            };
            // Administrators see habilitation and evaluation views only when those records exist.
            // They may download the PDF even for an unfinalized form.
            if (role == "administrador")
            {
                acoes.VisualizarHabilitacao = ficha.Habilitacao != null;
                acoes.VisualizarRespostaRecursoHabilitacao = acoes.VisualizarHabilitacao;
                acoes.VisualizarAvaliacao = ficha.Avaliacao != null;
                acoes.VisualizarRespostaRecursoAvaliacao = acoes.VisualizarAvaliacao;
                acoes.AtribuirSituacaoAprovacaoProjeto =
                    ficha.FichaFinalizada && ficha.Habilitacao != null && ficha.Habilitacao.Habilitado && ficha.Avaliacao != null && ficha.Avaliacao.Classificado;
                acoes.BaixarPdf = true;
            }
            // Phase flags apply only when a current phase exists and one of its roles matches the
            // user's role case-insensitively. Several of them replace the Visualizar value set
            // above.
            if (ficha.Edital.FaseCorrente!=null && ficha.Edital.FaseCorrente.Roles.Any(x => x.Descricao.ToLower() == role))
            {
                if (ficha.Edital.FaseCorrente.Tipo.Id == TipoFaseEnum.Inscricao.CodigoTipo)
                {
                    acoes.Editar = !ficha.FichaFinalizada && ficha.Proponente.Usuario == usuario; 
                }
                if (ficha.Edital.FaseCorrente.Tipo.Id == TipoFaseEnum.Habilitacao.CodigoTipo)
                {
                    // Habilitar is given when the form is finalized and either has no habilitation
                    // yet or its habilitator is the current user. Visualizar is its negation, so
                    // the form opens either for editing or read-only.
                    acoes.Habilitar = ficha.FichaFinalizada && (ficha.Habilitacao == null || ficha.Habilitador.Usuario == usuario);
                    acoes.Visualizar = !acoes.Habilitar;
                }
                if (ficha.Edital.FaseCorrente.Tipo.Id == TipoFaseEnum.RecursoHabilitacao.CodigoTipo)
                {
                    // An appeal can be opened only by the owner of a finalized form whose
                    // habilitation exists and was denied.
                    acoes.AbrirRecursoParaHabilitacao = ficha.FichaFinalizada && (ficha.Habilitacao != null && !ficha.Habilitacao.Habilitado) && ficha.Proponente.Usuario == usuario;
                }
                if (ficha.Edital.FaseCorrente.Tipo.Id == TipoFaseEnum.RespostaRecursoHabilitacao.CodigoTipo)
                {
                    acoes.ResponderRecursoHabilitacao = ficha.FichaFinalizada && ficha.Habilitacao != null;
                    acoes.Visualizar = !acoes.ResponderRecursoHabilitacao;
                }
                if (ficha.Edital.FaseCorrente.Tipo.Id == TipoFaseEnum.Avaliacao.CodigoTipo)
                {
                    // Example: a finalized, habilitated form with no evaluation gives Avaliar true
                    // and Visualizar false. If the form was evaluated by another user, Avaliar is
                    // false and Visualizar is true.
                    acoes.Avaliar = ficha.FichaFinalizada
                                    &&
                                    (ficha.Habilitacao != null && ficha.Habilitacao.Habilitado)
                                    &&
                                    (ficha.Avaliacao == null || ficha.Avaliacao.UsuarioAvaliacao == usuario);
                    acoes.Visualizar = !acoes.Avaliar;
                }
                if (ficha.Edital.FaseCorrente.Tipo.Id == TipoFaseEnum.RecursoAvaliacao.CodigoTipo)
                {
                    // An evaluation appeal requires the owner, a finalized and habilitated form,
                    // and an existing evaluation.
                    acoes.AbrirRecursoParaAvaliacao = ficha.FichaFinalizada &&
                                                      ficha.Habilitacao != null && ficha.Habilitacao.Habilitado &&
                                                      ficha.Avaliacao != null &&
                                                      ficha.Proponente.Usuario == usuario;
                }
                if (ficha.Edital.FaseCorrente.Tipo.Id == TipoFaseEnum.RespostaRecursoAvaliacao.CodigoTipo)
                {
                    acoes.ResponderRecursoAvaliacao = ficha.FichaFinalizada && ficha.Habilitacao != null
                                                      && ficha.Habilitacao.Habilitado && ficha.Avaliacao != null;
                    acoes.Visualizar= !acoes.ResponderRecursoAvaliacao;
                }
            }
            //Proponente
            if (role == "proponente")
            {
                // Proponente visibility depends on phase progression rather than on whether
                // records exist.
                var proponentePode = ObterAutorizacaoParaVisualizar(ficha);
                acoes.VisualizarAvaliacao = proponentePode.Avaliacao;
                acoes.VisualizarHabilitacao = proponentePode.Habilitacao;
                acoes.VisualizarRespostaRecursoHabilitacao = proponentePode.Habilitacao;
                acoes.VisualizarRespostaRecursoAvaliacao = proponentePode.Avaliacao;
            }
            //Funcionario do fensator funcionariofac
            if (role == "funcionariofac")
            {
                acoes.VisualizarHabilitacao = ficha.Habilitacao != null;
                acoes.VisualizarRespostaRecursoHabilitacao = acoes.VisualizarHabilitacao;
                acoes.VisualizarAvaliacao = ficha.Avaliacao != null;
                acoes.VisualizarRespostaRecursoAvaliacao = acoes.VisualizarAvaliacao;

            }
            return acoes;
        }

        /// <summary>
        /// Decides whether the current user, as proponente, may see the habilitation and evaluation
        /// results of the form. Each result is shown only when its record exists and the relevant
        /// phases allow it.
        /// </summary>
        public static ProponentePodeVisualizar ObterAutorizacaoParaVisualizar(FichaInscricao ficha)
        {
            var temHabilitacao = ficha.Habilitacao != null;
            var temAvaliacao = ficha.Avaliacao != null;
            // Anyone other than the owner, and any unfinalized form, sees nothing.
            if (!ficha.FichaFinalizada || ficha.Proponente.Usuario != UserHelpper.UserName)
                return new ProponentePodeVisualizar { Avaliacao = false, Habilitacao = false };
            // No current phase and no unfinished phase means the edital is over, so every existing
            // result is shown.
            if (ficha.Edital.FaseCorrente == null && !(ficha.Edital.Fases.Any(x => !x.FaseFinalizada)))
                return new ProponentePodeVisualizar { Avaliacao = temAvaliacao, Habilitacao = temHabilitacao };
            // No current phase but some phases unfinished: habilitation shows only when every
            // habilitation-group phase is finalized. Evaluation also needs habilitation to be
            // visible and every evaluation-group phase to be finalized.
            if (ficha.Edital.FaseCorrente == null)
            {
                var podeVisualizarAvaliacao = false;
                var podeVisualizarHabilitacao = false;
                if (temHabilitacao)
                {
                    podeVisualizarHabilitacao = ficha.Edital.Fases.FirstOrDefault(
                        x => TipoFaseEnum.FasesHabilitacao.Any(f => f == x.Tipo.Id) && !x.FaseFinalizada) == null;
                }
                if (podeVisualizarHabilitacao && temAvaliacao)
                {
                    podeVisualizarAvaliacao = ficha.Edital.Fases.FirstOrDefault(
                        x => TipoFaseEnum.FasesAvaliacao.Any(f => f == x.Tipo.Id) && !x.FaseFinalizada) == null;
                }
                return new ProponentePodeVisualizar
                {
                    Avaliacao = podeVisualizarAvaliacao,
                    Habilitacao = podeVisualizarHabilitacao
                };
            }
            // During the evaluation phase the evaluation stays hidden while habilitation, if
            // present, is shown.
            if (ficha.Edital.FaseCorrente.Tipo.Id == TipoFaseEnum.Avaliacao.CodigoTipo)
                return new ProponentePodeVisualizar { Avaliacao = false, Habilitacao = temHabilitacao };
            // During any evaluation-appeal phase both existing results are shown. Any other
            // current phase hides both.
            if (TipoFaseEnum.FasesRecursoAvaliacao.Any(f => f==ficha.Edital.FaseCorrente.Tipo.Id))
                return new ProponentePodeVisualizar { Avaliacao = temAvaliacao, Habilitacao = temHabilitacao };
            return new ProponentePodeVisualizar { Avaliacao = false, Habilitacao = false };
        }
    }
}
