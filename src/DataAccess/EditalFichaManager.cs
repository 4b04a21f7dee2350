/*
 * Builds the models behind the lists of registration forms (fichas) shown to each role:
 * administrator, parecerista, proponente, habilitador and conselheiro. Each public method queries
 * a repository scoped to UserHelpper.ReferenceYear and, where the role matters, to
 * UserHelpper.UserName. It then passes the resulting fichas through TransformFichaToFichaAcao to
 * get one action model per ficha. Admin, proponente and habilitador lists are filtered inside the
 * repository query. Parecerista and conselheiro lists are filtered in memory over their assigned
 * collections with the two predicate factories condicaoAvaliacao and condicaoRespostaRecurso,
 * which check which edital phase is open on today's date.
 */
using AutoMapper;
using FENSATOR.DataAccess;
using FENSATOR.Entities;
using FENSATOR.Entities.Inscricao;
using FENSATOR.Models;
using FENSATOR.Models.Inscricao;
using FENSATOR.Utilities;
using FrameworkWebApi.DataAccess.NH;
using FrameworkWebApi.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Web;

namespace FENSATOR.DataAccess
{
    public class EditalFichaManager
    {
        #region Consultar Lista Fichas

        /// <summary>
        /// Método responsável pela consulta das fichas de inscrição para a parte administrativa
        /// </summary>
        public EditaisFichasInscricaoModel GetAdministradorFichas()
        {
            // Returns only editais of the reference year, mapped with AutoMapper; no fichas are
            // loaded, so FichasInscricaoAcoes keeps whatever the model constructor gives it.
            using (EntityNHRepository<Edital> repositoryEdital = new EntityNHRepository<Edital>())
            {
                IList<Edital> editais = repositoryEdital.Get(x => x.Referencia.Year == UserHelpper.ReferenceYear);

                return new EditaisFichasInscricaoModel(Mapper.Map<IList<EditalModel>>(editais));
            }
        }

        /// <summary>
        /// Método responsável por listar a(s) ficha(s) de inscrição habilitada(s) para os pareceristas
        /// </summary>
        public EditaisFichasInscricaoModel GetFichasParaPareceristas()
        {
            using (EntityNHRepository<Edital> repositoryEdital = new EntityNHRepository<Edital>())
            using (FichaInscricaoRepository repositoryFicha = new FichaInscricaoRepository())
            {
                IList<Edital> editais = repositoryEdital.Get(x => x.Referencia.Year == UserHelpper.ReferenceYear);
                // Only finalized fichas that passed habilitação are listed, whatever phase is open
                // now; the editais list above is not filtered by phase either.
                IList<FichaInscricao> fichasInscricao = repositoryFicha.Get(x => x.FichaFinalizada
                                                           && x.Habilitacao.Habilitado 
                                                           && x.Edital.Referencia.Year == UserHelpper.ReferenceYear);

                return new EditaisFichasInscricaoModel(Mapper.Map<IList<EditalModel>>(editais))
                {
                    FichasInscricaoAcoes = TransformFichaToFichaAcao(fichasInscricao)
                };
            }
        }


        /// <summary>
        /// Método responsável por listar a(s) ficha(s) de inscrição por ID do edital
        /// </summary>
        public EditaisFichasInscricaoModel GetEditaisFichasPerfilAdmin(int id)
        {
            using (FichaInscricaoRepository repositoryFicha = new FichaInscricaoRepository())
            {
                // Both the edital id and the reference year must match, so an id of an edital from
                // another year yields an empty list rather than an error.
                IList<FichaInscricao> fichasInscricao = repositoryFicha.Get(x => x.FichaFinalizada  
                                                           && x.Edital.Referencia.Year == UserHelpper.ReferenceYear
                                                           && x.Edital.Id == id);

                return new EditaisFichasInscricaoModel()
                {
                    FichasInscricaoAcoes = TransformFichaToFichaAcao(fichasInscricao)
                };
            }
        }

        /// <summary>
        /// Método responsável por listar a(s) ficha(s) de inscrição do proponente
        /// </summary>
        public EditaisFichasInscricaoModel GetProponenteFichas()
        {
            EditalRepository editalRepository = new EditalRepository();
            // The registration-phase flag is set first and does not depend on whether the
            // logged-in user is a proponente.
            EditaisFichasInscricaoModel editaisFichasModel = new EditaisFichasInscricaoModel() { PossuiEditalEmFaseInscricao = editalRepository.EmFaseInscricao() };

            using (EntityRepository<Proponente> repositoryProponente = new EntityRepository<Proponente>())
            {
                // The proponente is matched on Usuario against the logged-in user name; when none
                // matches, FichasInscricaoAcoes is left at the model default and only the
                // permission flags below are filled.
                Proponente proponenteLogado = repositoryProponente.FirstOrDefault(x => x.Usuario == UserHelpper.UserName);
                
                if (proponenteLogado != null)
                {
                    using (FichaInscricaoRepository repositoryFicha = new FichaInscricaoRepository())
                    {
                        IList<FichaInscricao> fichasInscricao = repositoryFicha.Get(x => x.Proponente.Id == proponenteLogado.Id &&
                                                                                    x.Edital.Referencia.Year == UserHelpper.ReferenceYear);

                        editaisFichasModel.FichasInscricaoAcoes = TransformFichaToFichaAcao(fichasInscricao);
                    }
                }
            }

            using (AcoesPosterioresRepository repStatusAcoes = new AcoesPosterioresRepository())
            {
                // Each returned integer is an action type id available to this user in the
                // reference year; the permissions model is only created when at least one id comes
                // back.
                var tiposAcoes = repStatusAcoes.ObterTipoAcoesDisponiveis(UserHelpper.ReferenceYear, UserHelpper.UserName);

                if (tiposAcoes != null && tiposAcoes.Count > 0)
                {
                    editaisFichasModel.PermissoesAcoesPosAprovacao = new PermissoesAcoesPosAprovacaoModel();

                    foreach (int idAcao in tiposAcoes)
                    {
                        // Each known TipoAcaoEnum id turns on one flag, unknown ids fall to
                        // default and are ignored, and a repeated id just sets the same flag
                        // again. Example: ids for AprovacaoLogo and Catalogacao set those two
                        // flags to true and leave the rest untouched.
                        switch (idAcao)
                        {
                            case (int)Entities.Enums.TipoAcaoEnum.ManipulacaoDocumentos:
                                editaisFichasModel.PermissoesAcoesPosAprovacao.EnviarDocumentacao = true; break;
                            case (int)Entities.Enums.TipoAcaoEnum.AprovacaoLogo:
                                editaisFichasModel.PermissoesAcoesPosAprovacao.AprovacaoLogo = true; break;
                            case (int)Entities.Enums.TipoAcaoEnum.AlteracaoDemaisBtn:
                                editaisFichasModel.PermissoesAcoesPosAprovacao.AlteracaoProjeto = true; break;
                            case (int)Entities.Enums.TipoAcaoEnum.FormularioEstreia:
                                editaisFichasModel.PermissoesAcoesPosAprovacao.FormularioEstreia = true; break;
                            case (int)Entities.Enums.TipoAcaoEnum.RelatorioPosProducao:
                                editaisFichasModel.PermissoesAcoesPosAprovacao.RelatorioMensal = true; break;
                            case (int)Entities.Enums.TipoAcaoEnum.PrestacaoContas:
                                editaisFichasModel.PermissoesAcoesPosAprovacao.PrestacaoContas = true; break;
                            case (int)Entities.Enums.TipoAcaoEnum.Catalogacao:
                                editaisFichasModel.PermissoesAcoesPosAprovacao.Catalogacao = true; break;
                            default:
                                break;
                        }
                    }
                }                     
            }

            return editaisFichasModel;
        }

        public EditaisFichasInscricaoModel GetHabilitadorFichas()
        {
            using (FichaInscricaoRepository repositoryFicha = new FichaInscricaoRepository())
            {
                // Every ficha must be finalized and of the reference year. During an open
                // Habilitacao phase it shows when no habilitação exists yet or when the
                // habilitador is the current user. During an open RespostaRecursoHabilitacao phase
                // it shows when a habilitação exists and its appeal answer is unclaimed or belongs
                // to the current user. Phase start and end dates are inclusive against today's
                // date.
                IList<FichaInscricao> fichasInscricao = repositoryFicha.Get(ficha => ficha.FichaFinalizada &&
                                                                       ficha.Edital.Referencia.Year == UserHelpper.ReferenceYear &&
                                                                       ((ficha.Edital.Fases.Any(fase => fase.DataInicio <= DateTime.Now.Date && fase.DataFim >= DateTime.Now.Date 
                                                                       && fase.Tipo.Id == Entities.Enums.TipoFaseEnum.Habilitacao.CodigoTipo) 
                                                                       && (ficha.Habilitacao == null || ficha.Habilitador.Usuario == UserHelpper.UserName)) || (ficha.Edital.Fases.Any(fase => fase.DataInicio <= DateTime.Now.Date && fase.DataFim >= DateTime.Now.Date 
                                                                       && fase.Tipo.Id == Entities.Enums.TipoFaseEnum.RespostaRecursoHabilitacao.CodigoTipo) && ficha.Habilitacao != null && (ficha.Habilitacao.UsuarioRespostaRecurso == null || ficha.Habilitacao.UsuarioRespostaRecurso == UserHelpper.UserName))));

                return new EditaisFichasInscricaoModel()
                {
                    FichasInscricaoAcoes = TransformFichaToFichaAcao(fichasInscricao)
                };
            }
        }

        public EditaisFichasInscricaoModel GetPareceristaFichas()
        {
            PareceristaRepository repositoryParecerista = new PareceristaRepository();

            // Only the first parecerista with the user's name is used.
            var pareceristas = repositoryParecerista.GetPareceristas(x => x.Usuario == UserHelpper.UserName);
            Parecerista parecerista = pareceristas.FirstOrDefault();
            EditaisFichasInscricaoModel editaisFichasModel = new EditaisFichasInscricaoModel();
            
            if(parecerista != null)
            {
                // Assigned evaluation fichas are filtered with condicaoAvaliacao and assigned
                // appeal fichas with condicaoRespostaRecurso. Both predicates are built for this
                // user and today's date, and the results are joined into one list with evaluation
                // fichas first.
                List<FichaInscricao> fichas = parecerista.FichasInscricaoAvaliacao.Where(condicaoAvaliacao.Invoke(parecerista.Usuario, DateTime.Now.Date)).ToList();
                fichas.AddRange(parecerista.FichasInscricaoRespostaRecurso.Where(condicaoRespostaRecurso.Invoke(parecerista.Usuario, DateTime.Now.Date)));
                
                editaisFichasModel.FichasInscricaoAcoes = TransformFichaToFichaAcao(fichas);
            }

            return editaisFichasModel;
        }

        public EditaisFichasInscricaoModel GetConselheiroFichas()
        {
            ConselheiroRepository repository = new ConselheiroRepository();

            // Same flow as GetPareceristaFichas, applied to the first conselheiro found and to
            // that conselheiro's own assigned collections.
            var conselheiros = repository.GetConselheiros(x => x.Usuario == UserHelpper.UserName);
            Conselheiro conselheiro = conselheiros.FirstOrDefault();
            EditaisFichasInscricaoModel editaisFichasModel = new EditaisFichasInscricaoModel();

            if (conselheiro != null)
            {
                List<FichaInscricao> fichas = conselheiro.FichasInscricaoAvaliacao.Where(condicaoAvaliacao.Invoke(conselheiro.Usuario, DateTime.Now.Date)).ToList();
                fichas.AddRange(conselheiro.FichasInscricaoRespostaRecurso.Where(condicaoRespostaRecurso.Invoke(conselheiro.Usuario, DateTime.Now.Date)));

                editaisFichasModel.FichasInscricaoAcoes = TransformFichaToFichaAcao(fichas);
            }

            return editaisFichasModel;
        }
        #endregion

        #region Métodos Auxiliares

        /// <summary>
        /// Wraps each ficha in a FichaInscricaoAcoesUsuarioModel in input order; a null list gives
        /// an empty list, never null, so callers can assign the result directly.
        /// </summary>
        private IList<FichaInscricaoAcoesUsuarioModel> TransformFichaToFichaAcao(IList<FichaInscricao> fichas)
        {
            List<FichaInscricaoAcoesUsuarioModel> acoes = new List<FichaInscricaoAcoesUsuarioModel>();
            
            if (fichas != null)
            {
                foreach(var ficha in fichas)
                {
                    acoes.Add(new FichaInscricaoAcoesUsuarioModel(ficha));
                }
            }

            return acoes;
        }


        #region Expressions

        /// <summary>
        /// Captures a user name and a date and returns an in-memory predicate for fichas awaiting
        /// evaluation. The ficha must be finalized, of the reference year and habilitado. The first
        /// edital phase whose inclusive date range contains dataAtual must be of type Avaliacao,
        /// and later overlapping phases are not considered. The ficha passes when it has no
        /// avaliação yet or the existing one belongs to usuario. Example: two phases open on the
        /// date, a non-Avaliacao one listed first, so the ficha is excluded.
        /// </summary>
        Func<string, DateTime, Func<FichaInscricao, bool>> condicaoAvaliacao = (string usuario, DateTime dataAtual) => {
            return new Func<FichaInscricao, bool>(x => x.FichaFinalizada &&
                                                       x.Edital.Referencia.Year == UserHelpper.ReferenceYear &&
                                                       x.Edital.Fases.Any(f => f.DataInicio.Value <= dataAtual && f.DataFim.Value >= dataAtual) &&
                                                       x.Edital.Fases.FirstOrDefault(f => f.DataInicio.Value <= dataAtual && f.DataFim.Value >= dataAtual) != null && 
                                                       x.Edital.Fases.FirstOrDefault(f => f.DataInicio.Value <= dataAtual && f.DataFim.Value >= dataAtual).Tipo.Id == Entities.Enums.TipoFaseEnum.Avaliacao.CodigoTipo &&
                                                       x.Habilitacao != null && x.Habilitacao.Habilitado && 
                                                       (x.Avaliacao == null || x.Avaliacao.UsuarioAvaliacao == usuario));

        };

        /// <summary>
        /// Applies the same finalized, year and habilitado checks, but the first phase open on
        /// dataAtual must be RespostaRecursoAvaliacao and an avaliação must already exist. usuario
        /// is not compared here, so which user sees a ficha depends only on the collection it was
        /// taken from.
        /// </summary>
        Func<string, DateTime, Func<FichaInscricao, bool>> condicaoRespostaRecurso = (string usuario, DateTime dataAtual) => {
            return new Func<FichaInscricao, bool>(x => x.FichaFinalizada &&
                                                       x.Edital.Referencia.Year == UserHelpper.ReferenceYear &&
                                                       x.Edital.Fases.Any(f => f.DataInicio.Value <= dataAtual && f.DataFim.Value >= dataAtual) &&
                                                       x.Edital.Fases.FirstOrDefault(f => f.DataInicio.Value <= dataAtual && f.DataFim.Value >= dataAtual) != null &&
                                                       x.Edital.Fases.FirstOrDefault(f => f.DataInicio.Value <= dataAtual && f.DataFim.Value >= dataAtual).Tipo.Id == Entities.Enums.TipoFaseEnum.RespostaRecursoAvaliacao.CodigoTipo &&
                                                       x.Habilitacao != null && x.Habilitacao.Habilitado && 
                                                       x.Avaliacao != null);
        };

        #endregion

        #endregion

    }
}
