/*
 * Web API controller for registration forms (FichaInscricao). It saves draft and finalized forms,
 * serves a form, its attached files and its PDFs according to the caller's first role, and records
 * the eligibility check, the evaluation, and the appeals and answers on each. Writes follow one
 * path: PrepareModel clears model fields that the chosen options make irrelevant, the base mapper
 * builds or updates the entity, PrepareEntidade stamps file children and resets Aprovado, a
 * validator checks the result, and the repository saves or updates it. Reads check the role, the
 * owner and the edital's current phase, and return null rather than an error when access is
 * refused. Each attached-file download, but not the PDFs, runs its access check through
 * GetFichaInscricao, so changing that method changes who may download files.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using AutoMapper;
using FENSATOR.DataAccess;
using FENSATOR.Entities.Enums;
using FENSATOR.Entities.Inscricao;
using FENSATOR.Models;
using FENSATOR.Models.Inscricao;
using FENSATOR.Models.ReferenciaConfiguracoes;
using FENSATOR.Utilities;
using FENSATOR.Utilities.PDF;
using FrameworkWebApi.Controllers;
using Newtonsoft.Json;
 
namespace FENSATOR.Controllers
{
    using FENSATOR.Entities.Validators;

    using FrameworkWebApi.DataAccess;
    using FrameworkWebApi.DataAccess.NH;
    using FrameworkWebApi.Entities;
    using FrameworkWebApi.Filters;
    using FrameworkWebApi.Utilities.Builders;
    using FrameworkWebApi.Utilities.Files;

    /// <summary>
    /// Exceptions from the handlers go through CustomExceptionFilter. The base EntityNHController
    /// supplies _repository, _validator, Get and the mapping and process hooks that this class
    /// overrides.
    /// </summary>
    [CustomExceptionFilter]
    [RoutePrefix("api/fichainscricao")]
    public class FichaInscricaoController :
        EntityNHController<FichaInscricao, FichaInscricaoModel>
    {
        /// <summary>
        /// The repository and validator go to the base class, which exposes them as _repository and
        /// _validator. Most explicit actions below create their own FichaInscricaoValidator
        /// instead.
        /// </summary>
        public FichaInscricaoController(IEntityRepository<FichaInscricao> repository, EntityValidator<FichaInscricao> validator)
            : base(repository, validator)
        { }

        /// <summary>
        /// Saves without finalizing: unlike Post and Put, it leaves FichaFinalizada and
        /// DataFinalizacao untouched. It is an upsert, so an Id of zero, a negative Id, or an Id
        /// with no stored form all create a new form instead of failing.
        /// </summary>
        [Route("Salve", Name = "Salve")]
        [HttpPost]
        [HttpPut]
        public void Salve([FromBody]FichaInscricaoModel fichaInscricaoModel)
        {
            // Tratamento de erros devido a null reference
            VerifyEmptyContract(() => fichaInscricaoModel == null);
            FichaInscricao fichaInscricao = null;

            FichaInscricaoValidator validator = new FichaInscricaoValidator();
            // Only positive Ids are looked up. An Id that matches nothing falls through to the
            // create branch with fichaInscricao still null.
            if (fichaInscricaoModel.Id > 0)
            {
                fichaInscricao = this._repository.FirstOrDefault(x => x.Id == fichaInscricaoModel.Id);
            }

            if (fichaInscricao == null)
            {
                // MapPost runs PrepareModel before mapping. ProcessPost then stamps files and sets
                // Usuario and Proponente from the caller. Validation comes last so it sees the
                // completed entity.
                fichaInscricao = MapPost(fichaInscricaoModel);
                ProcessPost(fichaInscricao, fichaInscricaoModel);
                validator.ValidacoesSalvar(fichaInscricao);
                this._repository.Save(fichaInscricao);
            }
            else
            {
                // The update branch maps onto the loaded entity in place. ProcessPut adds only
                // PrepareEntidade and does not do the owner lookup that ProcessPost does.
                MapPut(fichaInscricaoModel, fichaInscricao);
                ProcessPut(fichaInscricao, fichaInscricaoModel);
                validator.ValidacoesSalvar(fichaInscricao);
                this._repository.Update(fichaInscricao);
            }
        }

        
        /// <summary>
        /// Picks the listing by the caller's role. Funcionariofac receives the same administrator
        /// listing, and any other value, including no role, gets null.
        /// </summary>
        [Route("GetEditaisFichas", Name = "GetEditaisFichas")]
        public EditaisFichasInscricaoModel GetEditaisFichas()
        {
            // Only the first role is used, so a user with several roles is handled by that one
            // alone. Role names are matched exactly as lowercase literals.
            var role = UserHelpper.FirstUserRole;

            
            switch (role)
            {
                case "administrador":
                    return new EditalFichaManager().GetAdministradorFichas();
                case "proponente":
                    return new EditalFichaManager().GetProponenteFichas();
                case "habilitador":
                    return new EditalFichaManager().GetHabilitadorFichas();
                case "parecerista":
                    return new EditalFichaManager().GetPareceristaFichas();
                case "conselheiro":
                    return new EditalFichaManager().GetConselheiroFichas();
                case "funcionariofac":
                    return new EditalFichaManager().GetAdministradorFichas();
                default:
                    return null;
            }

        }

        /// <summary>
        /// Passes the id unchanged to EditalFichaManager.GetEditaisFichasPerfilAdmin and returns
        /// its model as is.
        /// </summary>
        [Route("GetEditaisFichasPerfilAdmin/{id:int}", Name = "GetEditaisFichasPerfilAdmin")]
        public EditaisFichasInscricaoModel GetEditaisFichasPerfilAdmin(int id)
        {
            var editalFichaManager = new EditalFichaManager();
            return editalFichaManager.GetEditaisFichasPerfilAdmin(id);
        }

        [Route("GetFichasParaPareceristas", Name = "GetFichasParaPareceristas")]
        public EditaisFichasInscricaoModel GetFichasParaPareceristas()
        {
            
            // A fresh EditalFichaManager is created per call, as in the other listing actions.
            return new EditalFichaManager().GetFichasParaPareceristas();
        }
        

        /// <summary>
        /// Returns the form with the user's available actions and the reference settings, or null
        /// when the form is missing, belongs to another reference year, or the caller's role may
        /// not see it. Besides serving the client, it is the access gate that
        /// PodeBaixarArquivoDaFicha reuses for each attachment download.
        /// </summary>
        [Route("GetFichaInscricao/{id:int}", Name = "GetFichaInscricao")]
        public FichaInscricaoAcoesUsuarioModel GetFichaInscricao(int id)
        {

            // Evaluator roles. Only these reach the phase check in the last branch; any other role
            // not handled earlier ends with null.
            var roles = new[] {"habilitador", "parecerista", "conselheiro"};


            var role = UserHelpper.FirstUserRole;
            
            // The form's edital must have a reference year equal to the user's current
            // ReferenceYear. The same Id in another year reads as missing.
            var ficha = this._repository.FirstOrDefault(x => x.Id == id && x.Edital.Referencia.Year == UserHelpper.ReferenceYear);


            if (ficha == null)
            {
                return null;
            }


            // A proponente sees only forms whose proponent's Usuario matches the logged-in user
            // name, whether the form is finalized or not.
            if (role == "proponente")
            {
                    //apenas proponente da tal ficha poderá recuperar
                if (ficha.Proponente.Usuario != UserHelpper.UserName)
                {
                    return null;
                }
                    
                return new FichaInscricaoAcoesUsuarioModel(ficha)
                {
                    ConfiguracoesReferencia = UtilReferenciaConfiguracoes.ObterConfiguracoes()
                };

            }
            else if ((role == "administrador" || role == "funcionariofac")&& ficha.FichaFinalizada)
            {
                // Administrators and funcionariofac see a form only once FichaFinalizada is true.
                // A draft drops into the else branch and, because neither role is in roles,
                // returns null.
                return new FichaInscricaoAcoesUsuarioModel(ficha)
                {
                    ConfiguracoesReferencia = UtilReferenciaConfiguracoes.ObterConfiguracoes()
                };
            }
            else
            {
                // Avaliador ?
                if (!roles.Any(x => x == role) || !ficha.FichaFinalizada || ficha.Edital.FaseCorrente == null || !TipoFaseEnum.FasesPorRole(role).Contains(ficha.Edital.FaseCorrente.Tipo.Id))
                {
                    // Refused when the role is not an evaluator role, the form is not finalized,
                    // the edital has no current phase, or that phase's type is not in FasesPorRole
                    // for the role. For example, a parecerista asking while FaseCorrente is null
                    // gets null.
                    return null;
                }
                return new FichaInscricaoAcoesUsuarioModel(ficha)
                {
                    ConfiguracoesReferencia = UtilReferenciaConfiguracoes.ObterConfiguracoes()
                };
            }
        }

        [Route("GetTiposLancamentoPlanilhaOrcamentaria", Name = "GetTiposLancamentoPlanilhaOrcamentaria")]
        public IList<TipoLancamentoPlanilhaOrcamentariaModel> GetTiposLancamentoPlanilhaOrcamentaria()
        {
            // The lookup repository is built on the controller's own Session rather than a new
            // one.
            var entityRepository = new EntityRepository<TipoLancamentoPlanilhaOrcamentaria>(this._repository.Session);
            var list = entityRepository.ToList();

            // AutoMapper converts the entity list into models.
            return Mapper.Map<IList<TipoLancamentoPlanilhaOrcamentariaModel>>(list);
        }

        [Route("GetTiposAtividadesEstrategiasDeAcao", Name = "GetTiposAtividadesEstrategiasDeAcao")]
        public IList<TipoAtividadesEstrategiasDeAcao> GetTiposAtividadesEstrategiasDeAcao()
        {
            var entityRepository = new EntityRepository<TipoAtividadesEstrategiasDeAcao>(this._repository.Session);
            var list = entityRepository.ToList();

            // Source and target type are the same here, so the result is a mapped list of
            // TipoAtividadesEstrategiasDeAcao entities, not of models.
            return Mapper.Map<IList<TipoAtividadesEstrategiasDeAcao>>(list);
        }

        [Route("GetSegmentosCulturais", Name = "GetSegmentosCulturais")]
        public IList<Segmento> GetSegmentosCulturais()
        {
            // Segment and nature lists come from dedicated repositories created here, not from the
            // controller's session.
            return new SegmentoRepository().CustomGetSegmentos();
            
        }

        [Route("GetNaturezasDaProposta", Name = "GetNaturezasDaProposta")]
        public IList<Natureza> GetNaturezasDaProposta()
        {
            return new NaturezaRepository().CustomGetNaturezas();
        }

        /// <summary>
        /// Attachment downloads are POST actions that return the file as base64 inside a
        /// FileResult. They return null when the file is missing or the caller may not open its
        /// form.
        /// </summary>
        [Route("GetCurriculoFichaTecnicaEquipe/{id:int}", Name = "GetCurriculoFichaTecnicaEquipe")]
        [HttpPost]
        public FileResult GetCurriculoFichaTecnicaEquipe(int id)
        {
            var entityRepository = new EntityRepositoryBase<FichaTecnicaEquipeCurriculo>(this._repository.Session);
 
            var fileEntity = entityRepository.FirstOrDefault(x => x.Id == id);

            // The predicate finds the form whose team list holds a curriculum with this id.
            // PodeBaixarArquivoDaFicha then applies GetFichaInscricao's access rules to that form.
            if (fileEntity == null || !PodeBaixarArquivoDaFicha(x => x.FichaTecnicaEquipe.Any(e => e.Curriculo.Id == id)))
                return null;
 
            // FileFluentBuilder fills the download from the stored bytes and the entity's
            // NomeCompleto, then encodes the content as base64.
            return FileFluentBuilder<FileDownload>.Build.ByteArray(fileEntity.Conteudo).FileName(fileEntity.NomeCompleto()).ConvertToBase64();
        }

        [Route("GetCartaFichaTecnicaEquipe/{id:int}", Name = "GetCartaFichaTecnicaEquipe")]
        [HttpPost]
        public FileResult GetCartaFichaTecnicaEquipe(int id)
        {
            var entityRepository = new EntityRepositoryBase<FichaTecnicaEquipeCartaAceite>(this._repository.Session);

            var fileEntity = entityRepository.FirstOrDefault(x => x.Id == id);

            // Same check as the curriculum download, matching team acceptance letters instead.
            if (fileEntity == null || !PodeBaixarArquivoDaFicha(x => x.FichaTecnicaEquipe.Any(e => e.CartaAceite.Id == id)))
                return null;

            return FileFluentBuilder<FileDownload>.Build.ByteArray(fileEntity.Conteudo).FileName(fileEntity.NomeCompleto()).ConvertToBase64();
        }

        [Route("GetCurriculoFichaTecnicaConvidados/{id:int}", Name = "GetCurriculoFichaTecnicaConvidados")]
        [HttpPost]
        public FileResult GetCurriculoFichaTecnicaConvidados(int id)
        {
            var entityRepository = new EntityRepositoryBase<FichaTecnicaConvidadoCurriculo>(this._repository.Session);

            var fileEntity = entityRepository.FirstOrDefault(x => x.Id == id);

            // Guests are checked separately from the team: a guest curriculum id is matched only
            // against FichaTecnicaConvidados.
            if (fileEntity == null || !PodeBaixarArquivoDaFicha(x => x.FichaTecnicaConvidados.Any(e => e.Curriculo.Id == id)))
                return null;

            return FileFluentBuilder<FileDownload>.Build.ByteArray(fileEntity.Conteudo).FileName(fileEntity.NomeCompleto()).ConvertToBase64();
        }

        [Route("GetCartaFichaTecnicaConvidados/{id:int}", Name = "GetCartaFichaTecnicaConvidados")]
        [HttpPost]
        public FileResult GetCartaFichaTecnicaConvidados(int id)
        {
            var entityRepository = new EntityRepositoryBase<FichaTecnicaConvidadoCartaAceite>(this._repository.Session);

            var fileEntity = entityRepository.FirstOrDefault(x => x.Id == id);

            // Guest acceptance letters are matched the same way, on CartaAceite.
            if (fileEntity == null || !PodeBaixarArquivoDaFicha(x => x.FichaTecnicaConvidados.Any(e => e.CartaAceite.Id == id)))
                return null;

            return FileFluentBuilder<FileDownload>.Build.ByteArray(fileEntity.Conteudo).FileName(fileEntity.NomeCompleto()).ConvertToBase64();
        }
        
        [Route("GetDeclaracaoProprietarioIntelectual/{id:int}", Name = "GetDeclaracaoProprietarioIntelectual")]
        [HttpPost]
        public FileResult GetDeclaracaoProprietarioIntelectual(int id)
        {
            var entityRepository = new EntityRepositoryBase<DeclaracaoProprietarioIntelectual>(this._repository.Session);

            var fileEntity = entityRepository.FirstOrDefault(x => x.Id == id);

            // The declaration is a single reference on the form, so the predicate compares its Id
            // directly instead of searching a collection.
            if (fileEntity == null || !PodeBaixarArquivoDaFicha(x => x.DeclaracaoProprietarioIntelectual.Id == id))
                return null;

            return FileFluentBuilder<FileDownload>.Build.ByteArray(fileEntity.Conteudo).FileName(fileEntity.NomeCompleto()).ConvertToBase64();
        }

        [Route("GetArquivoAnexoFichaInscricao/{id:int}", Name = "GetArquivoAnexoFichaInscricao")]
        [HttpPost]
        public FileResult GetArquivoAnexoFichaInscricao(int id)
        {
            var entityRepository = new EntityRepositoryBase<FichaInscricaoAnexo>(this._repository.Session);

            var fileEntity = entityRepository.FirstOrDefault(x => x.Id == id);

            // The attachment is likewise matched through the form's single Anexo reference.
            if (fileEntity == null || !PodeBaixarArquivoDaFicha(x => x.Anexo.Id == id))
                return null;

            return FileFluentBuilder<FileDownload>.Build.ByteArray(fileEntity.Conteudo).FileName(fileEntity.NomeCompleto()).ConvertToBase64();
        }

        /// <summary>
        /// Whole-form PDF. Administrators, conselheiros and pareceristas may download any existing
        /// form; anyone else may download only forms whose Usuario equals their user name. This
        /// rule is separate from GetFichaInscricao's.
        /// </summary>
        [Route("GetFichaInscricaoPdf/{id:int}", Name = "GetFichaInscricaoPdf")]
        [HttpPost]
        public FileResult GetFichaInscricaoPdf(int id)
        {
            var role = UserHelpper.FirstUserRole;
            var roles = new[] { "administrador", "conselheiro", "parecerista" };

            var usuario = UserHelpper.UserName;

            // GetFicha looks the form up by Id alone, in any reference year.
            var ficha = GetFicha(id);

            if (ficha != null && (roles.Any(x => x == role) || ficha.Usuario == usuario))
            {
                // Passes string.Empty as the third argument, where GetFichaInscricaoPdfAba passes
                // the requested tab.
                var pdf = FichaInscricaoPDF.GerarPDF(ficha, UtilReferenciaConfiguracoes.ObterConfiguracoes(),string.Empty);


                // The file name is the form's title plus .pdf, so a form titled Projeto X
                // downloads as Projeto X.pdf.
                return FileFluentBuilder<FileDownload>.Build.ByteArray(pdf).FileName(ficha.Titulo + ".pdf").ConvertToBase64();
            }

            return null;

        }

        /// <summary>
        /// Same access rule and file name as GetFichaInscricaoPdf. Only the aba route segment is
        /// forwarded to GerarPDF.
        /// </summary>
        [Route("GetFichaInscricaoPdfAba/{id:int}/{aba}", Name = "GetFichaInscricaoPdfAba")]
        [HttpPost]
        public FileResult GetFichaInscricaoPdfAba(int id,string aba)
        {
            var role = UserHelpper.FirstUserRole;
            var roles = new[] { "administrador", "conselheiro", "parecerista" };

            var usuario = UserHelpper.UserName;

            var ficha = GetFicha(id);

            if (ficha != null && (roles.Any(x => x == role) || ficha.Usuario == usuario))
            {
                var pdf = FichaInscricaoPDF.GerarPDF(ficha, UtilReferenciaConfiguracoes.ObterConfiguracoes(), aba);


                return FileFluentBuilder<FileDownload>.Build.ByteArray(pdf).FileName(ficha.Titulo + ".pdf").ConvertToBase64();
            }

            return null;


        }

        /// <summary>
        /// Eligibility PDF. The privileged roles here are administrador and habilitador, and the
        /// form's owner may also download it.
        /// </summary>
        [Route("GetHabilitacaoPDF/{id:int}", Name = "GetHabilitacaoPDF")]
        [HttpPost]
        public FileResult GetHabilitacaoPDF(int id)
        {
            var role = UserHelpper.FirstUserRole;
            var roles = new[] { "administrador", "habilitador" };

            var usuario = UserHelpper.UserName;

            var ficha = GetFicha(id);

            if (ficha != null && (roles.Any(x => x == role) || ficha.Usuario == usuario))
            {
                var pdf = HabilitacaoPDF.GerarPDF(ficha);

                // A null PDF from GerarPDF also ends in a null result, the same answer as a
                // refused access.
                if (pdf != null)
                {
                    return FileFluentBuilder<FileDownload>.Build.ByteArray(pdf).FileName("Habilitação "+ ficha.Titulo + ".pdf").ConvertToBase64();
                }
            }

            return null;
        }

        /// <summary>
        /// Evaluation PDF. It uses the same role list as the form PDF and prefixes the file name
        /// with Avaliacao.
        /// </summary>
        [Route("GetAvaliacaoPDF/{id:int}", Name = "GetAvaliacaoPDF")]
        [HttpPost]
        public FileResult GetAvaliacaoPDF(int id)
        {
            var role = UserHelpper.FirstUserRole;
            var roles = new[] { "administrador", "conselheiro", "parecerista" };

            var usuario = UserHelpper.UserName;

            var ficha = GetFicha(id);

            if (ficha != null && (roles.Any(x => x == role) || ficha.Usuario == usuario))
            {
                var pdf = AvaliacaoPDF.GerarPDF(ficha);

                if (pdf != null)
                {
                    return FileFluentBuilder<FileDownload>.Build.ByteArray(pdf).FileName("Avaliacao " + ficha.Titulo + ".pdf").ConvertToBase64();
                }
            }

            return null;
        }

        /// <summary>
        /// Sets Aprovado from the route after ValidarClassificarFicha has checked the form. Any
        /// later Salve, Post or Put runs PrepareEntidade, which sets Aprovado back to 0.
        /// </summary>
        [Route("ClassificarFicha/{id:int}/{classificacao:int}", Name = "ClassificarFicha")]
        [HttpPut]
        public void ClassificarFicha(int id, int Classificacao)
        {
            var ficha = GetFicha(id);

            var validator = new FichaInscricaoValidator();

            // Validation runs before the value is assigned, so it sees the form's previous
            // Aprovado.
            validator.ValidarClassificarFicha(ficha);

            ficha.Aprovado = Classificacao;

            _repository.Save(ficha);
        }

        /// <summary>
        /// Returns an empty model when the form does not exist. Each phase flag compares the
        /// edital's current phase type with one eligibility phase, and all flags are false when
        /// FaseCorrente is null.
        /// </summary>
        [Route("GetHabilitacao/{idFichaInscricao:int}", Name = "GetHabilitacao")]
        public FichaInscricaoHabilitadorHabilitacaoModel GetHabilitacao(int idFichaInscricao)
        {
            // Uses a new EntityNHRepository rather than _repository, and does not filter by
            // reference year.
            var ficha = new EntityNHRepository<FichaInscricao>().FirstOrDefault(x => x.Id == idFichaInscricao);

            if (ficha == null)
            {
                return new FichaInscricaoHabilitadorHabilitacaoModel();
            }
            var fichaRetorno = new FichaInscricaoHabilitadorHabilitacaoModel
                                                        {
                                                            TituloFichaInscricao = ficha.Titulo,
                                                            FichaFaseHabilitacao = ficha.Edital.FaseCorrente != null && ficha.Edital.FaseCorrente.Tipo.Id == TipoFaseEnum.Habilitacao.CodigoTipo,
                                                            FichaFaseRecursoHabilitacao = ficha.Edital.FaseCorrente != null && ficha.Edital.FaseCorrente.Tipo.Id == TipoFaseEnum.RecursoHabilitacao.CodigoTipo,
                                                            FichaFaseRespostaRecursoHabilitacao = ficha.Edital.FaseCorrente != null && ficha.Edital.FaseCorrente.Tipo.Id == TipoFaseEnum.RespostaRecursoHabilitacao.CodigoTipo,
                                                            Habilitacao = new FichaInscricaoHabilitacaoModel()
                                                        };
            // Without a stored Habilitacao, the empty model set above stays in place, so a form
            // not yet checked still gets an empty Habilitacao model.
            if (ficha.Habilitacao != null)
            {
                fichaRetorno.Habilitacao = Mapper.Map<FichaInscricaoHabilitacaoModel>(ficha.Habilitacao);
            }

            return fichaRetorno;
        }

        /// <summary>
        /// Records the eligibility decision of the logged-in user. The same value goes to
        /// Habilitado and HabilitadoHabilitacao. HabilitacaoRespostaRecurso later changes
        /// Habilitado but not HabilitadoHabilitacao, so the latter keeps this decision.
        /// </summary>
        [Route("Habilitacao", Name = "Habilitacao")]
        [HttpPut]
        public void Habilitacao([FromBody]HabilitacaoModel habilitacaoModel)
        {
            var fichaInscricao = GetFicha(habilitacaoModel.Id);

            // The Habilitacao is created on the first check; later calls overwrite its fields.
            if (fichaInscricao.Habilitacao == null)
            {
                fichaInscricao.Habilitacao = new Habilitacao();
            }

            fichaInscricao.Habilitacao.Habilitado = habilitacaoModel.Habilitado;
            fichaInscricao.Habilitacao.HabilitadoHabilitacao = habilitacaoModel.Habilitado;
            fichaInscricao.Habilitacao.MotivoInabilitacao = habilitacaoModel.Motivo;

            // UsuarioHabilitadoHabilitacao must be set before the Habilitador lookup below, which
            // matches on it.
            fichaInscricao.Habilitacao.UsuarioHabilitadoHabilitacao = UserHelpper.UserName;
            fichaInscricao.Habilitacao.DataHabilitacao = DateTime.Now;

            // The first habilitador keeps the form: another one is refused by the validator.
            fichaInscricao.Habilitador = fichaInscricao.Habilitador ??
                new EntityRepository<Entities.Habilitador>(_repository.Session).FirstOrDefault(x
                    => x.Usuario == fichaInscricao.Habilitacao.UsuarioHabilitadoHabilitacao);

            // Validation runs after Habilitador is assigned, so it sees both the kept Habilitador
            // and the current user.
            var validator = new FichaInscricaoValidator();

            validator.ValidarHabilitacao(fichaInscricao);

            _repository.Update(fichaInscricao);
        }

        [Route("HabilitacaoRecurso", Name = "HabilitacaoRecurso")]
        [HttpPut]
        public void HabilitacaoRecurso([FromBody]HabilitacaoRecursoModel habilitacaoRecursoModel)
        {
            // Stores the appeal text and its time on the existing Habilitacao. The validator
            // decides whether an appeal is allowed at this point.
            var ficha = GetFicha(habilitacaoRecursoModel.Id);
            // A form with no eligibility check yet has nothing to appeal; the validator refuses it.
            if (ficha.Habilitacao != null)
            {
                ficha.Habilitacao.Recurso = habilitacaoRecursoModel.Recurso;
                ficha.Habilitacao.DataRecurso = DateTime.Now;
            }

            var validator = new FichaInscricaoValidator();

            // ValidarRecurso sees the form with the new appeal already applied.
            validator.ValidarRecurso(ficha);

            _repository.Update(ficha);
        }

        /// <summary>
        /// Answers an eligibility appeal. The answer sets both HabilitadoRecurso and the current
        /// Habilitado, while HabilitadoHabilitacao keeps the original decision. The answering user
        /// and time are stamped as well.
        /// </summary>
        [Route("HabilitacaoRespostaRecurso", Name = "HabilitacaoRespostaRecurso")]
        [HttpPut]
        public void HabilitacaoRespostaRecurso([FromBody]HabilitacaoRespostaRecursoModel habilitacaoRespostaRecursoModel)
        {
            var ficha = GetFicha(habilitacaoRespostaRecursoModel.Id);
            ficha.Habilitacao.RespostaRecurso = habilitacaoRespostaRecursoModel.Resposta;
            ficha.Habilitacao.DataRespostaRecurso = DateTime.Now;
            ficha.Habilitacao.UsuarioRespostaRecurso = UserHelpper.UserName;
            ficha.Habilitacao.HabilitadoRecurso = habilitacaoRespostaRecursoModel.Habilitado;
            ficha.Habilitacao.Habilitado = habilitacaoRespostaRecursoModel.Habilitado;

            var validator = new FichaInscricaoValidator();

            // ValidarRespostaRecurso checks the form after the answer is applied.
            validator.ValidarRespostaRecurso(ficha);

            _repository.Update(ficha);
        }


        /// <summary>
        /// Returns the form model prepared for evaluation, or null when the form is missing, not
        /// finalized, or hidden from the caller's role. When no evaluation or no criteria exist
        /// yet, it builds an unsaved evaluation with one empty entry per criterion of the edital,
        /// giving the client something to fill in.
        /// </summary>
        [Route("GetFichaInscricaoParaAvaliacao/{id:int}", Name = "GetFichaInscricaoParaAvaliacao")]
        public FichaInscricaoModel GetFichaInscricaoParaAvaliacao(int id)
        {

            Debug.Assert(id > 0);
            // The form is loaded twice: base.Get gives the model returned to the client, and
            // GetFicha gives the entity used for the permission checks.
            var fichaRetorno = base.Get(id);
            var ficha = GetFicha(id);

            var role = UserHelpper.FirstUserRole;
           

            if (fichaRetorno == null || !fichaRetorno.FichaFinalizada)
            {
                return null;
            }

            // Example: an edital with three criteria and no stored evaluation yields an Avaliacao
            // with three entries, each holding only its Criterio. A stored evaluation with
            // criteria is returned as is; one with zero criteria is replaced.
            if (fichaRetorno.Avaliacao == null || fichaRetorno.Avaliacao.CriteriosAvaliacao.Count() == 0)
            {
                fichaRetorno.Avaliacao = new FichaInscricaoAvaliacaoModel();
                fichaRetorno.Edital.CriteriosAvaliacao.ToList().ForEach(c => fichaRetorno.Avaliacao.CriteriosAvaliacao.Add(new FichaInscricaoAvaliacaoCriterioModel() { Criterio = c }));
            }
            // Verificar se usuario tem permissão para visualizar a tela de acordo com observações de permissão no 'Calendario de fases.doc'

            switch (role)
            {
                // A proponent sees the evaluation only during the RecursoAvaliacao phase, only for
                // their own form, and only if ObterAutorizacaoParaVisualizar allows it. With no
                // current phase, the phase and owner check is skipped and only the authorization
                // decides.
                case "proponente":
                    if (fichaRetorno.Edital.FaseCorrente != null)
                    {
                        //apenas proponente da tal ficha poderá recuperar recursos
                        if (fichaRetorno.Edital.FaseCorrente.Tipo.Id != TipoFaseEnum.RecursoAvaliacao.CodigoTipo || fichaRetorno.Proponente.Usuario != UserHelpper.UserName)
                        {
                            return null;
                        }
                    }
                    if (!AcoesFichaInscricaoUsuarioHelper.ObterAutorizacaoParaVisualizar(ficha).Avaliacao)
                    {
                        return null;
                    }
                    break;
                // Administrators and funcionariofac see any finalized form, in any phase.
                case "administrador":
                case "funcionariofac":
                    break;
                // Evaluator roles need a current phase listed for their role by FasesPorRole.
                case "parecerista":
                case "conselheiro":
                case "habilitador":

                    // Avaliador ?
                    if (!ficha.FichaFinalizada || ficha.Edital.FaseCorrente == null || !TipoFaseEnum.FasesPorRole(role).Contains(ficha.Edital.FaseCorrente.Tipo.Id))
                    {
                        return null;
                    }
                    break;
                // Any other role, or a user with no role, gets null.
                default:
                    return null;
            }
            return fichaRetorno;
        }

        /// <summary>
        /// Saves an evaluation from the logged-in user, replacing the stored one. Classificado is
        /// derived from the grade: with MediaParaAprovacao 7, a NotaFinal of 7 is classified and
        /// 6.9 is not. The evaluator link is filled only for conselheiro or parecerista; any other
        /// role saves with both links null.
        /// </summary>
        [Route("AvaliarFichaInscricao", Name = "AvaliarFichaInscricao")]
        [HttpPut]
        public void AvaliarFichaInscricao([FromBody]AvaliacaoFichaInscricaoModel avaliacaoFichaInscricaoModel)
        {
            var ficha = GetFicha(avaliacaoFichaInscricaoModel.IdFichaInscricao);

            var role = UserHelpper.FirstUserRole;

            string usuarioLogado = UserHelpper.UserName;

            // Evaluator ids sent by the client are discarded; the server sets them from the role
            // below.
            avaliacaoFichaInscricaoModel.Parecerista = null;
            avaliacaoFichaInscricaoModel.Conselheiro = null;
            avaliacaoFichaInscricaoModel.UsuarioAvaliacao = usuarioLogado;
            avaliacaoFichaInscricaoModel.DataAvaliacao = DateTime.Now;

            avaliacaoFichaInscricaoModel.Classificado = avaliacaoFichaInscricaoModel.NotaFinal >= ficha.Edital.MediaParaAprovacao;

            // Each criterion gets its own DateTime.Now stamp, taken in the same pass as the
            // evaluation date.
            avaliacaoFichaInscricaoModel.CriteriosAvaliacao.ToList().ForEach(d => d.DataAvaliacao = DateTime.Now);

            switch (role)
            {
                case "conselheiro":
                    avaliacaoFichaInscricaoModel.Conselheiro = new EntityRepository<Entities.Conselheiro>(this._repository.Session).FirstOrDefault(x => x.Usuario == usuarioLogado).Id;
                    break;

                case "parecerista":
                    avaliacaoFichaInscricaoModel.Parecerista = new EntityRepository<Entities.Parecerista>(this._repository.Session).FirstOrDefault(x => x.Usuario == usuarioLogado).Id;
                    break;
            }
            // Copying the stored Id gives the mapped evaluation the existing record's identity, so
            // a re-evaluation reuses it.
            if (ficha.Avaliacao != null)
            {
                avaliacaoFichaInscricaoModel.Id = ficha.Avaliacao.Id;
            }
            // Mapper.Map creates a new object that replaces ficha.Avaliacao outright. Stored
            // values survive only if the model carries them.
            ficha.Avaliacao = Mapper.Map<FichaInscricaoAvaliacao>(avaliacaoFichaInscricaoModel);

            var validator = new FichaInscricaoValidator();

            validator.ValidarAvaliacao(ficha, true);

            this._repository.Update(ficha);
        }

        /// <summary>
        /// Records the proponent's appeal against the evaluation: overall text, time and user, plus
        /// a per-criterion appeal matched by criterion Id. A stored criterion with no matching Id
        /// in the model gets a null Recurso, which clears any earlier one.
        /// </summary>
        [Route("RecursoAvaliacao", Name = "RecursoAvaliacao")]
        [HttpPut]
        public void RecursoAvaliacao([FromBody]AvaliacaoFichaInscricaoModel avaliacaoFichaInscricaoModel)
        {
           var role = UserHelpper.FirstUserRole;

            var ficha = GetFicha(avaliacaoFichaInscricaoModel.IdFichaInscricao);
            
            // A form with no evaluation yet has nothing to appeal; the validator refuses it.
            if (ficha.Avaliacao != null)
            {
                ficha.Avaliacao.Recurso = avaliacaoFichaInscricaoModel.Recurso;
                ficha.Avaliacao.DataRecurso = DateTime.Now;
                ficha.Avaliacao.UsuarioRecurso = UserHelpper.UserName;

                // Example: with stored criteria 4 and 5 and a model holding only criterion 4,
                // criterion 5's Recurso becomes null.
                ficha.Avaliacao.CriteriosAvaliacao.ToList().ForEach(f => f.Recurso = avaliacaoFichaInscricaoModel.CriteriosAvaliacao.FirstOrDefault(c => c.Id == f.Id)?.Recurso);
            }

            var validator = new FichaInscricaoValidator();

            validator.ValidarRecursoAvaliacao(ficha);

            this._repository.Update(ficha);

        }

        /// <summary>
        /// Answers an evaluation appeal by rebuilding the evaluation from the model, as
        /// AvaliarFichaInscricao does. It stamps DataRespostaRecurso and UsuarioRespostaRecurso
        /// instead of the evaluation date and user, and recomputes Classificado from the new
        /// NotaFinal.
        /// </summary>
        [Route("RepostaRecursoAvalicao", Name = "RepostaRecursoAvalicao")]
        [HttpPut]
        public void RepostaRecursoAvalicao([FromBody]AvaliacaoFichaInscricaoModel avaliacaoFichaInscricaoModel)
        {

            
            var ficha = GetFicha(avaliacaoFichaInscricaoModel.IdFichaInscricao);
            var role = UserHelpper.FirstUserRole;
            string usuarioLogado = UserHelpper.UserName;

            avaliacaoFichaInscricaoModel.Parecerista = null;
            avaliacaoFichaInscricaoModel.Conselheiro = null;

            // "Conselheiro".ToLower() yields conselheiro, the same lowercase form compared as a
            // literal elsewhere.
            if (role == "Conselheiro".ToLower())
            {
                var entityRepository = new EntityRepository<Entities.Conselheiro>(this._repository.Session);

                avaliacaoFichaInscricaoModel.Conselheiro =
                    entityRepository.FirstOrDefault(x => x.Usuario == usuarioLogado).Id;
            }
            else if (role == "Parecerista".ToLower())
            {
                var entityRepository = new EntityRepository<Entities.Parecerista>(this._repository.Session);

                avaliacaoFichaInscricaoModel.Parecerista =
                    entityRepository.FirstOrDefault(x => x.Usuario == usuarioLogado).Id;
            }
            
            // Takes the stored evaluation's Id so the mapped evaluation reuses its identity. The
            // form must already have an Avaliacao.
            avaliacaoFichaInscricaoModel.Id = ficha.Avaliacao.Id;
            avaliacaoFichaInscricaoModel.DataRespostaRecurso = DateTime.Now;
            avaliacaoFichaInscricaoModel.UsuarioRespostaRecurso = UserHelpper.UserName;
            // Each criterion gets the answering user and its own answer time.
            avaliacaoFichaInscricaoModel.CriteriosAvaliacao.ToList().ForEach(x => { x.DataRespostaRecurso = DateTime.Now; x.UsuarioRespostaRecurso = UserHelpper.UserName; });

            // Same threshold rule as AvaliarFichaInscricao: a NotaFinal equal to
            // MediaParaAprovacao counts as classified.
            avaliacaoFichaInscricaoModel.Classificado = avaliacaoFichaInscricaoModel.NotaFinal >= ficha.Edital.MediaParaAprovacao;
            


            ficha.Avaliacao = Mapper.Map<FichaInscricaoAvaliacao>(avaliacaoFichaInscricaoModel);
            var validator = new FichaInscricaoValidator();

            validator.ValidarRespostaRecursoAvaliacao(ficha);

            this._repository.Update(ficha);
        }

        /// <summary>
        /// Lists the logged-in proponent's forms that are open for sending documents. A user with
        /// no proponent record gets an empty list rather than null.
        /// </summary>
        [Route("GetDisponiveisParaEnvioDocumentacao", Name = "GetDisponiveisParaEnvioDocumentacao")]
        [HttpGet]
        public IList<FichaParaListagemModel> GetDisponiveisParaEnvioDocumentacao()
        {

            int idProponente;
            // This repository and the ones in the listings below are created and disposed per call
            // through using, apart from the controller's _repository.
            using (var repo = new ProponenteRepository())
            {
                idProponente = repo.GetIdProponentePorUsuario(UserHelpper.UserName);
            }

            // A non-positive Id from GetIdProponentePorUsuario is treated as no proponent record.
            if (idProponente <= 0)
            {
                return new List<FichaParaListagemModel>();
            }

            using (var repo = new FichaInscricaoRepository())
            {
                return repo.GetDisponiveisParaEnvioDocumentacao(idProponente);
            }

        }


        /// <summary>
        /// The analysis listings apply no user filter here; each returns what its repository query
        /// yields.
        /// </summary>
        [Route("GetDisponiveisParaAnaliseDocumentacao", Name = "GetDisponiveisParaAnaliseDocumentacao")]
        [HttpGet]
        public IList<FichaParaAprovacaoDocumentosModel> GetDisponiveisParaAnaliseDocumentacao()
        {
            
            using (var repo = new FichaInscricaoRepository())
            {
                return repo.GetDisponiveisParaAnaliseDocumentacao();
            }

        }

        [Route("GetDisponiveisParaAnaliseLogo", Name = "GetDisponiveisParaAnaliseLogo")]
        [HttpGet]
        public IList<FichaParaAprovacaoLogosModel> GetDisponiveisParaAnaliseLogo()
        {

            using (var repo = new FichaInscricaoRepository())
            {
                return repo.GetDisponiveisParaAnaliseLogo();
            }

        }

        /// <summary>
        /// Catalogue analysis reuses the logo listing model FichaParaAprovacaoLogosModel.
        /// </summary>
        [Route("GetDisponiveisParaAnaliseCatalogacao", Name = "GetDisponiveisParaAnaliseCatalogacao")]
        [HttpGet]
        public IList<FichaParaAprovacaoLogosModel> GetDisponiveisParaAnaliseCatalogacao()
        {

            using (var repo = new FichaInscricaoRepository())
            {
                return repo.GetDisponiveisParaAnaliseCatalogacao();
            }

        }

        [Route("GetDisponiveisParaAnaliseAlteracao", Name = "GetDisponiveisParaAnaliseAlteracao")]
        [HttpGet]
        public IList<FichaParaAprovacaoAlteracaoModel> GetDisponiveisParaAnaliseAlteracao()
        {

            using (var repo = new FichaInscricaoRepository())
            {
                return repo.GetDisponiveisParaAnaliseAlteracao();
            }

        }

        [Route("GetDisponiveisParaAnaliseFormularioTrimestral", Name = "GetDisponiveisParaAnaliseFormularioTrimestral")]
        [HttpGet]
        public IList<FichaParaAprovacaoFormularioTrimestralModel> GetDisponiveisParaAnaliseFormularioTrimestral()
        {

            using (var repo = new FichaInscricaoRepository())
            {
                return repo.GetDisponiveisParaAnaliseFormularioTrimestral();
            }

        }

        [Route("GetDisponiveisParaAnalisePrestacaoContas", Name = "GetDisponiveisParaAnalisePrestacaoContas")]
        [HttpGet]
        public IList<FichaParaAprovacaoPrestacaoContasModel> GetDisponiveisParaAnalisePrestacaoContas()
        {

            using (var repo = new FichaInscricaoRepository())
            {
                return repo.GetDisponiveisParaAnalisePrestacaoContas();
            }

        }

        /// <summary>
        /// Creates and finalizes a form in one step. After ValidatePost it sets FichaFinalizada and
        /// DataFinalizacao, then answers 201 Created with the new Id. Salve is the path that saves
        /// without finalizing.
        /// </summary>
        public override HttpResponseMessage Post([FromBody]FichaInscricaoModel fichaInscricaoModel)
        {
            VerifyEmptyContract(() => fichaInscricaoModel == null);

            FichaInscricao fichaInscricao = MapPost(fichaInscricaoModel);

            ProcessPost(fichaInscricao, fichaInscricaoModel);

            // Final submission goes through _validator.ValidatePost with the repository, not
            // through ValidacoesSalvar as Salve does.
            _validator.ValidatePost(fichaInscricao, _repository);

            // The flags are set after validation and overwrite whatever the model mapped into
            // them.
            fichaInscricao.FichaFinalizada = true;
            fichaInscricao.DataFinalizacao = DateTime.Now;

            _repository.Save(fichaInscricao);

            // The generated Id is read after Save has run and is returned in the 201 body.
            return Request.CreateResponse(HttpStatusCode.Created, fichaInscricao.Id);
        }

        /// <summary>
        /// Finalizes an existing form. Unlike Salve, an unknown Id is answered with 404 instead of
        /// creating a form. DataFinalizacao is reset on each Put, so it records the latest
        /// finalization.
        /// </summary>
        public override void Put([FromBody]FichaInscricaoModel fichaInscricaoModel)
        {
            VerifyEmptyContract(() => fichaInscricaoModel == null);

            FichaInscricao fichaInscricao = _repository.FirstOrDefault(x => x.Id == fichaInscricaoModel.Id);

            if (fichaInscricao != null)
            {
                MapPut(fichaInscricaoModel, fichaInscricao);
            }
            else
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }

            ProcessPut(fichaInscricao, fichaInscricaoModel);
            _validator.ValidatePut(fichaInscricao, _repository);

            fichaInscricao.FichaFinalizada = true;
            fichaInscricao.DataFinalizacao = DateTime.Now;

            _repository.Update(fichaInscricao);
        }

        /// <summary>
        /// PrepareModel runs on the model before the base mapping, so the fields it clears reach
        /// the entity as nulls.
        /// </summary>
        protected override FichaInscricao MapPost(FichaInscricaoModel fichaInscricaoModel)
        {
            PrepareModel(fichaInscricaoModel);
            return base.MapPost(fichaInscricaoModel);
        }

        protected override void MapPut(FichaInscricaoModel fichaInscricaoModel, FichaInscricao fichaInscricao)
        {
            PrepareModel(fichaInscricaoModel);
            base.MapPut(fichaInscricaoModel, fichaInscricao);
        }

        /// <summary>
        /// After the base hook, PrepareEntidade stamps files and resets Aprovado. The owner becomes
        /// the logged-in user, overwriting any mapped Usuario.
        /// </summary>
        protected override void ProcessPost(FichaInscricao fichaInscricao, FichaInscricaoModel fichaInscricaoModel)
        {
            base.ProcessPost(fichaInscricao, fichaInscricaoModel);

            PrepareEntidade(fichaInscricao);

            fichaInscricao.Usuario = UserHelpper.UserName;

            // Relação com proponente é implicita, não chegando na entidade
            if (fichaInscricao.Proponente == null)
            {
                // Finds the proponent by the same user name just stored in Usuario. If no
                // proponent matches, Proponente stays null.
                var entityRepository = new EntityRepositoryBase<Entities.Proponente>(_repository.Session);
                var proponente = entityRepository.FirstOrDefault(x => x.Usuario == fichaInscricao.Usuario);
                fichaInscricao.Proponente = proponente;
            }
        }

        /// <summary>
        /// Only PrepareEntidade is added to the base hook; there is no owner assignment here as in
        /// ProcessPost.
        /// </summary>
        protected override void ProcessPut(FichaInscricao fichaInscricao, FichaInscricaoModel fichaInscricaoModel)
        {
            base.ProcessPut(fichaInscricao, fichaInscricaoModel);

            PrepareEntidade(fichaInscricao);

        }

        /// <summary>
        /// Looks the form up by Id only, with no reference-year or role filter. Returns null when
        /// no form matches.
        /// </summary>
        private FichaInscricao GetFicha(int idFichaInscricao)
        {
            return this._repository.FirstOrDefault(x => x.Id == idFichaInscricao);
        }

        /// <summary>
        /// A form's files go only to whoever may open the form itself (GetFichaInscricao).
        /// </summary>
        private bool PodeBaixarArquivoDaFicha(System.Linq.Expressions.Expression<Func<FichaInscricao, bool>> fichaDoArquivo)
        {
            // The predicate finds the form that owns the file. The download is refused when there
            // is no owner or when GetFichaInscricao returns null for it.
            var ficha = this._repository.FirstOrDefault(fichaDoArquivo);
            return ficha != null && GetFichaInscricao(ficha.Id) != null;
        }

        /// <summary>
        /// Clears model fields that the proponent's answers make irrelevant, so answers left over
        /// from an earlier choice are not stored. When the proponent owns the intellectual
        /// property, the other owner's name, civil-servant flag and participation data are nulled,
        /// and the declaration goes through PrepareDeclaracaoProprietarioIntelectual.
        /// </summary>
        private void PrepareModel(FichaInscricaoModel fichaInscricaoModel)
        {
            // The settings are read once per call; only Segmento.UsarSegmentoPrincipal is used
            // below.
            ReferenciaConfigModel config = UtilReferenciaConfiguracoes.ObterConfiguracoes();

            if (fichaInscricaoModel.ProponenteProprietarioIntelectualProjeto)
            {
                fichaInscricaoModel.NomeProprietarioIntelectualProjeto = null;
                fichaInscricaoModel.ProprietarioIntelecutalFuncionarioPublico = null;
                fichaInscricaoModel.DeclaracaoProprietarioIntelectual = PrepareDeclaracaoProprietarioIntelectual(fichaInscricaoModel.DeclaracaoProprietarioIntelectual);
                fichaInscricaoModel.ProprietarioIntelectualParticipaOutrosProjetos = null;
                fichaInscricaoModel.ProprietarioIntelectualProjetosParticipantes = null;

            }
            else
            {
                // A null civil-servant flag counts as false, so the declaration is left as sent.
                if (fichaInscricaoModel.ProprietarioIntelecutalFuncionarioPublico ?? false)
                {
                    fichaInscricaoModel.DeclaracaoProprietarioIntelectual = PrepareDeclaracaoProprietarioIntelectual(fichaInscricaoModel.DeclaracaoProprietarioIntelectual);
                }
                // A null participation answer counts as true, so the participant list is cleared
                // only when the answer is explicitly false.
                if (!(fichaInscricaoModel.ProprietarioIntelectualParticipaOutrosProjetos ?? true))
                {
                    fichaInscricaoModel.ProprietarioIntelectualProjetosParticipantes = null;
                }
            }

            // Applies when a training form is present but no selected nature is a training one. An
            // empty Naturezas list also satisfies All, so it triggers this branch.
            if (fichaInscricaoModel.FormularioProjetoFormacao != null && fichaInscricaoModel.Naturezas.All(x => !x.Formacao))
            {
                // A stored training form (Id above zero) is kept with every field nulled, while an
                // unsaved one (Id zero or below) is dropped entirely.
                if (fichaInscricaoModel.FormularioProjetoFormacao.Id > 0)
                {
                    fichaInscricaoModel.FormularioProjetoFormacao.CargaHoraria = null;
                    fichaInscricaoModel.FormularioProjetoFormacao.Certificacao = null;
                    fichaInscricaoModel.FormularioProjetoFormacao.Conteudo = null;
                    fichaInscricaoModel.FormularioProjetoFormacao.Ementa = null;
                    fichaInscricaoModel.FormularioProjetoFormacao.FaixaEtaria = null;
                    fichaInscricaoModel.FormularioProjetoFormacao.InstrumentoAvaliacaoCursoOficina = null;
                    fichaInscricaoModel.FormularioProjetoFormacao.InstrumentoAvaliacaoParticipantesCursoOficina = null;
                    fichaInscricaoModel.FormularioProjetoFormacao.Metodologia = null;
                    fichaInscricaoModel.FormularioProjetoFormacao.NomeCursoOficina = null;
                    fichaInscricaoModel.FormularioProjetoFormacao.NomeProjeto = null;
                    fichaInscricaoModel.FormularioProjetoFormacao.NumeroParticipantesPorTurma = null;
                    fichaInscricaoModel.FormularioProjetoFormacao.NumeroTurmas = null;
                    fichaInscricaoModel.FormularioProjetoFormacao.Objetivos = null;
                    fichaInscricaoModel.FormularioProjetoFormacao.Periodicidade = null;
                    fichaInscricaoModel.FormularioProjetoFormacao.PreRequisitosParaInscricao = null;
                    fichaInscricaoModel.FormularioProjetoFormacao.PublicoAlvo = null;
                    fichaInscricaoModel.FormularioProjetoFormacao.RecursosDidaticos = null;
                    fichaInscricaoModel.FormularioProjetoFormacao.Referencia = null;
                    fichaInscricaoModel.FormularioProjetoFormacao.Tipo = null;
                    fichaInscricaoModel.FormularioProjetoFormacao.ValorInscricaoAdesaoPorParticipante = null;
                }
                else
                {
                    fichaInscricaoModel.FormularioProjetoFormacao = null;
                }
            }
            
            // When the settings do not use a main segment, SegmentoUnicoFicha is cleared unless a
            // main segment is sent and its SegmentoProprioFicha is not false.
            if(!config.Segmento.UsarSegmentoPrincipal)
            {
                if (fichaInscricaoModel.SegmentoPrincipal == null || fichaInscricaoModel.SegmentoPrincipal.SegmentoProprioFicha == false)
                {
                    fichaInscricaoModel.SegmentoUnicoFicha = null;
                }
            }

           

        }

        /// <summary>
        /// Audit stamps cover the declaration, the attachment, and the curriculum and acceptance
        /// letter of each team member and guest; null children and null lists are skipped. It also
        /// resets Aprovado to 0, so each Salve, Post and Put clears a classification set by
        /// ClassificarFicha.
        /// </summary>
        private void PrepareEntidade(FichaInscricao ficha)
        {
            // Files keep the creation date of their first save; the other stamps follow each save.
            if (ficha != null)
            {
                if (ficha.DeclaracaoProprietarioIntelectual != null)
                {
                    // An Id of 0 marks a file not yet persisted. Any other Id, including a
                    // negative one, keeps the creation date it has.
                    if (ficha.DeclaracaoProprietarioIntelectual.Id == 0)
                        ficha.DeclaracaoProprietarioIntelectual.DataDeCriacao = DateTime.Now;
                    ficha.DeclaracaoProprietarioIntelectual.DataDaUltimaAlteracao = DateTime.Now;
                    ficha.DeclaracaoProprietarioIntelectual.UsuarioDaUltimaAlteracao = UserHelpper.UserName;
                }

                if (ficha.Anexo != null)
                {
                    if (ficha.Anexo.Id == 0)
                        ficha.Anexo.DataDeCriacao = DateTime.Now;
                    ficha.Anexo.DataDaUltimaAlteracao = DateTime.Now;
                    ficha.Anexo.UsuarioDaUltimaAlteracao = UserHelpper.UserName;
                }

                if (ficha.FichaTecnicaEquipe != null)
                {
                    // Team members and guests are stamped the same way; each may hold a curriculum
                    // and an acceptance letter.
                    foreach (var equipeBaseadoNoProponente in ficha.FichaTecnicaEquipe)
                    {
                        if (equipeBaseadoNoProponente.CartaAceite != null)
                        {
                            if (equipeBaseadoNoProponente.CartaAceite.Id == 0)
                                equipeBaseadoNoProponente.CartaAceite.DataDeCriacao = DateTime.Now;
                            equipeBaseadoNoProponente.CartaAceite.DataDaUltimaAlteracao = DateTime.Now;
                            equipeBaseadoNoProponente.CartaAceite.UsuarioDaUltimaAlteracao = UserHelpper.UserName;
                        }

                        if (equipeBaseadoNoProponente.Curriculo != null)
                        {
                            if (equipeBaseadoNoProponente.Curriculo.Id == 0)
                                equipeBaseadoNoProponente.Curriculo.DataDeCriacao = DateTime.Now;
                            equipeBaseadoNoProponente.Curriculo.DataDaUltimaAlteracao = DateTime.Now;
                            equipeBaseadoNoProponente.Curriculo.UsuarioDaUltimaAlteracao = UserHelpper.UserName;
                        }
                    }
                }

                if (ficha.FichaTecnicaConvidados != null)
                {
                    foreach (var convidado in ficha.FichaTecnicaConvidados)
                    {
                        if (convidado.CartaAceite != null)
                        {
                            if (convidado.CartaAceite.Id == 0)
                                convidado.CartaAceite.DataDeCriacao = DateTime.Now;
                            convidado.CartaAceite.DataDaUltimaAlteracao = DateTime.Now;
                            convidado.CartaAceite.UsuarioDaUltimaAlteracao = UserHelpper.UserName;
                        }

                        if (convidado.Curriculo != null)
                        {
                            if (convidado.Curriculo.Id == 0)
                                convidado.Curriculo.DataDeCriacao = DateTime.Now;
                            convidado.Curriculo.DataDaUltimaAlteracao = DateTime.Now;
                            convidado.Curriculo.UsuarioDaUltimaAlteracao = UserHelpper.UserName;
                        }
                    }
                }

                // Because of this reset, the value written by ClassificarFicha does not survive a
                // later edit of the form.
                ficha.Aprovado = 0;
            }
        }

        /// <summary>
        /// For a declaration already stored (Id above zero), the file fields are cleared on the
        /// model, so the request carries no new content for it; a new declaration keeps its
        /// content. A null declaration is returned as null.
        /// </summary>
        private DeclaracaoProprietarioIntelectualModel PrepareDeclaracaoProprietarioIntelectual(DeclaracaoProprietarioIntelectualModel declaracaoProprietario)
        {
            if (declaracaoProprietario == null)
                return null;
            if (declaracaoProprietario.Id > 0)
            {
                declaracaoProprietario.Nome = null;
                declaracaoProprietario.Extensao = null;
                // Tamanho is set to 0 rather than null, because it is the one non-nullable field
                // in this group.
                declaracaoProprietario.Tamanho = 0;
                declaracaoProprietario.Conteudo = null;
            }

            return declaracaoProprietario;
        }

    }

}
