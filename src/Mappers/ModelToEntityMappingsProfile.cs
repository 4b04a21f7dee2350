/*
 * Registers AutoMapper rules that turn API model objects into persistence entities, so a mapping
 * call can write a request model onto a new or already-loaded entity. Simple types are copied
 * member by member. Audit members and some references are ignored so the model never overwrites
 * them. Child collections keep the entity's own list instance and go through HasMany or
 * HasManyToMany list converters, and lookup members such as types, editais or proponentes are
 * filled by named resolver classes. All maps are declared in one constructor, and AutoMapper reads
 * the whole profile when its configuration is built, so the order of the CreateMap calls does not
 * matter.
 */
using AutoMapper;
using FrameworkWebApi.Mappers;
using FrameworkWebApi.Models;
using FrameworkWebApi.Entities;
using System.Collections.Generic;
using FENSATOR.Models;
using FENSATOR.DataAccess;
using FENSATOR.Entities;
using FENSATOR.Models.Inscricao;
using FENSATOR.Entities.Inscricao;
using FENSATOR.Models.PosAprovacao;
using FENSATOR.Entities.PosAprovacao;

namespace FENSATOR.Mappers
{
    /// <summary>
    /// Holds no fields or methods of its own. Its whole effect is the configuration its constructor
    /// adds once AutoMapper is given or scans this profile.
    /// </summary>
    public class ModelToEntityMappingsProfile : Profile
    {
        /// <summary>
        /// Each CreateMap below declares only the model-to-entity direction. Members not named in a
        /// ForMember call are matched by name, so renaming a member on either side silently changes
        /// what is copied.
        /// </summary>
        public ModelToEntityMappingsProfile()
        {

            // Open generic map: a single registration covers every closed TypeSafeEnumGeneric
            // destination, and the generic converter type does the conversion instead of
            // member-by-member copying.
            CreateMap(typeof(TypeSafeEnumModel), typeof(FrameworkWebApi.Utilities.TypesSafe.TypeSafeEnumGeneric<>))
                    .ConvertUsing(typeof(CustomTypeTypeSafeEnumModelToEntityConverter<,>));

            #region Configuracoes

            // Referencia and the three audit members are ignored, so mapping onto a loaded entity
            // leaves their stored values untouched. On a new entity they stay at their defaults.
            CreateMap<ReferenciaConfiguracoesModel, ReferenciaConfiguracoes>()
                .ForMember(x => x.Referencia, opt => opt.Ignore())
                .ForMember(d => d.DataDeCriacao, opt => opt.Ignore())
                .ForMember(d => d.DataDaUltimaAlteracao, opt => opt.Ignore())
                .ForMember(d => d.UsuarioDaUltimaAlteracao, opt => opt.Ignore());

            #endregion

            #region Edital

            // The five child collections use UseDestinationValue, so the entity keeps its existing
            // list instances. The per-element work is then done by the IList converters registered
            // further down, which can sit anywhere in the constructor.
            CreateMap<EditalModel, Edital>()
                .ForMember(d => d.Referencia, opt => opt.Ignore())
                .ForMember(d => d.DataDeCriacao, opt => opt.Ignore())
                .ForMember(d => d.DataDaUltimaAlteracao, opt => opt.Ignore())
                .ForMember(d => d.UsuarioDaUltimaAlteracao, opt => opt.Ignore())
                .ForMember(d => d.Fases, opt => opt.UseDestinationValue())
                .ForMember(d => d.Modalidades, opt => opt.UseDestinationValue())
                .ForMember(d => d.CriteriosAvaliacao, opt => opt.UseDestinationValue())
                .ForMember(d => d.PontuacoesAvaliacao, opt => opt.UseDestinationValue())
                .ForMember(d => d.AcoesPosteriores, opt => opt.UseDestinationValue());

            #endregion
            #region Fase

            // Roles keeps the Fase's own collection, and Tipo is produced by a resolver class
            // rather than by mapping the model's type object with the plain TipoFase map.
            CreateMap<FaseModel, Fase>()
                .ForMember(d => d.Roles, opt => opt.UseDestinationValue())
                .ForMember(d => d.Tipo, opt => opt.MapFrom<DataAccess.Mappings.CustomResolvers.CustomResolverTipoFase>());

            #endregion
            #region Role

            // Plain member copy for a single role. Lists of roles use the separate map that
            // follows.
            CreateMap<RoleModel, Role>();

            // Role lists use the many-to-many converter, while the Fase, Modalidade and Modulo
            // lists below use the has-many one. When adding a list map, pick the converter the
            // matching collection already uses.
            CreateMap<IList<RoleModel>, IList<Role>>()
                .ConvertUsing<CustomTypeHasManyToManyConverter<RoleModel, Role>>();

            #endregion
            #region Modalidade

            // Modulos keeps the Modalidade's existing collection, so its items reach the entity
            // through the IList<ModuloModel> converter registered below.
            CreateMap<ModalidadeModel, Modalidade>()
                .ForMember(d => d.Modulos, opt => opt.UseDestinationValue());

            #endregion
            #region Modulo

            // Single-module map used for elements of the Modulos list.
            CreateMap<ModuloModel, Modulo>();

            #endregion            

            // These converters serve the Fases and Modalidades members of Edital and the Modulos
            // member of Modalidade, each of which is marked UseDestinationValue above.
            CreateMap<IList<FaseModel>, IList<Fase>>()
                  .ConvertUsing<CustomTypeHasManyConverter<FaseModel, Fase>>();

            CreateMap<IList<ModalidadeModel>, IList<Modalidade>>()
                  .ConvertUsing<CustomTypeHasManyConverter<ModalidadeModel, Modalidade>>();

            CreateMap<IList<ModuloModel>, IList<Modulo>>()
                  .ConvertUsing<CustomTypeHasManyConverter<ModuloModel, Modulo>>();

            #region CriterioAvaliacao

            // Element map for criteria. The CriteriosAvaliacao member of Edital reaches it through
            // the list converter that follows.
            CreateMap<CriterioAvaliacaoModel, CriterioAvaliacao>();

            CreateMap<IList<CriterioAvaliacaoModel>, IList<CriterioAvaliacao>>()
                .ConvertUsing<CustomTypeHasManyConverter<CriterioAvaliacaoModel, CriterioAvaliacao>>();

            #endregion
            #region PontuacaoAvaliacao

            // Element map and list converter for PontuacoesAvaliacao on Edital, built the same way
            // as the criteria pair above.
            CreateMap<PontuacaoAvaliacaoModel, PontuacaoAvaliacao>();

            CreateMap<IList<PontuacaoAvaliacaoModel>, IList<PontuacaoAvaliacao>>()
                .ConvertUsing<CustomTypeHasManyConverter<PontuacaoAvaliacaoModel, PontuacaoAvaliacao>>();

            #endregion
            #region TipoFase

            // Plain map for a phase type. Fase.Tipo itself goes through a resolver rather than
            // through this map.
            CreateMap<TipoFaseModel, TipoFase>();

            #endregion
            #region AcoesPosteriores

            // Serves Edital.AcoesPosteriores. The element map it relies on, with its Tipo
            // resolver, is declared near the end of the constructor.
            CreateMap<IList<AcoesPosterioresModel>, IList<AcoesPosteriores>>()
                .ConvertUsing<CustomTypeHasManyConverter<AcoesPosterioresModel, AcoesPosteriores>>();

            #endregion
            #region TipoDocumento

            // Only the audit members are ignored, and everything else on a document type is copied
            // by name.
            CreateMap<TipoDocumentoModel, TipoDocumento>()
                .ForMember(f => f.DataDaUltimaAlteracao, opt => opt.Ignore())
                .ForMember(f => f.DataDeCriacao, opt => opt.Ignore())
                .ForMember(f => f.UsuarioDaUltimaAlteracao, opt => opt.Ignore());

            #endregion
            #region Proponente

            // Besides the ignored audit members, Escolaridade, EscolaridadeSituacao and Atuacao
            // are set by resolver classes, so the plain Escolaridade, EscolaridadeSituacao and
            // Atuacao maps just below are not what fills these three members.
            CreateMap<ProponenteModel, Proponente>()
                .ForMember(d => d.DataDeCriacao, opt => opt.Ignore())
                .ForMember(d => d.DataDaUltimaAlteracao, opt => opt.Ignore())
                .ForMember(d => d.UsuarioDaUltimaAlteracao, opt => opt.Ignore())
                .ForMember(f => f.Escolaridade, opt => opt.MapFrom<DataAccess.Mappings.CustomResolvers.CustomResolverEscolaridade>())
                .ForMember(f => f.EscolaridadeSituacao, opt => opt.MapFrom<DataAccess.Mappings.CustomResolvers.CustomResolverEscolaridadeSituacao>())
                .ForMember(f => f.Atuacao, opt => opt.MapFrom<DataAccess.Mappings.CustomResolvers.CustomResolverAtuacao>());//Faz o mapeamento da injeção pra entidade

            // Direct member copies for the proponente's related value types. Endereco has no
            // resolver on Proponente, so it is mapped by name.
            CreateMap<EscolaridadeModel, Escolaridade>();
            CreateMap<EscolaridadeSituacaoModel, EscolaridadeSituacao>();
            CreateMap<EnderecoModel, Endereco>();
            CreateMap<AtuacaoModel, Atuacao>();

            // IncludeBase pulls in the member configuration of the FileModel-to-File map, so file
            // members on a declaration are handled exactly as in that base map.
            CreateMap<DeclaracaoProponenteModel, DeclaracaoProponente>()
                .IncludeBase<FileModel, File>();

            CreateMap<DeclaracaoDirigenteModel, DeclaracaoDirigente>()
                .IncludeBase<FileModel, File>();
            #endregion

            #region FormularioProjeto

            // Maps for the project form sections. Each is used as the element map by the matching
            // IList converter in the Inscrição region when a FichaInscricao is mapped.
            CreateMap<PrincipaisMetasProjetoModel, PrincipaisMetasProjeto>();

            CreateMap<AtividadesEstrategiasDeAcaoModel, AtividadesEstrategiasDeAcao>();

            CreateMap<TipoAtividadesEstrategiasDeAcaoModel, TipoAtividadesEstrategiasDeAcao>();

            CreateMap<QuadroResumoDistribuicaoComercializacaoModel, QuadroResumoDistribuicaoComercializacao>();

            CreateMap<FichaTecnicaEquipeModel, FichaTecnicaEquipe>();

            CreateMap<FichaTecnicaConvidadosModel, FichaTecnicaConvidados>();

            CreateMap<PlanoDivulgacaoModel, PlanoDivulgacao>();

            CreateMap<QuadroResumoPecasDivulgacaoInsercaoCreditoFcaModel, QuadroResumoPecasDivulgacaoInsercaoCreditoFca>();

            CreateMap<ApoiosFinanceirosOutrasFontesModel, ApoiosFinanceirosOutrasFontes>();

            CreateMap<GeracaoRendaModel, GeracaoRenda>();

            // Tipo comes from a resolver, so the TipoLancamentoPlanilhaOrcamentaria map on the
            // next statement does not fill this member.
            CreateMap<PlanilhaOrcamentariaModel, PlanilhaOrcamentaria>()
                  .ForMember(d => d.Tipo, opt => opt.MapFrom<DataAccess.Mappings.CustomResolvers.CustomResolverTipoLancamentoPlanilhaOrcamentaria>());

            CreateMap<TipoLancamentoPlanilhaOrcamentariaModel, TipoLancamentoPlanilhaOrcamentaria>();

            CreateMap<FormularioProjetoFormacaoModel, FormularioProjetoFormacao>();

            CreateMap<EstimativaReceitaModel, EstimativaReceita>();

            #endregion
            #region Inscrição

            // Lists of registration forms use the many-to-many converter, like roles.
            CreateMap<IList<FichaInscricaoModel>, IList<FichaInscricao>>()
                .ConvertUsing<CustomTypeHasManyToManyConverter<FichaInscricaoModel, FichaInscricao>>();

            // The largest map. Audit members are ignored. Single references such as Edital,
            // Modalidade, Proponente, Modulo, Habilitador and the principal segment and nature
            // come from resolver classes. Every child collection, including Links, keeps the
            // entity's own list and is filled through its IList converter.
            CreateMap<FichaInscricaoModel, FichaInscricao>()
                .ForMember(f => f.DataDaUltimaAlteracao, opt => opt.Ignore())
                .ForMember(f => f.DataDeCriacao, opt => opt.Ignore())
                .ForMember(f => f.UsuarioDaUltimaAlteracao, opt => opt.Ignore())
                .ForMember(f => f.Edital, opt => opt.MapFrom<DataAccess.Mappings.CustomResolvers.CustomResolverEdital>())
                .ForMember(f => f.Modalidade, opt => opt.MapFrom<DataAccess.Mappings.CustomResolvers.CustomResolverModalidade>())
                .ForMember(f => f.Proponente, opt => opt.MapFrom<DataAccess.Mappings.CustomResolvers.CustomResolverProponente>())
                .ForMember(f => f.Modulo, opt => opt.MapFrom<DataAccess.Mappings.CustomResolvers.CustomResolverModulo>())
                .ForMember(f => f.Habilitador, opt => opt.MapFrom<DataAccess.Mappings.CustomResolvers.CustomResolverHabilitador>())
                .ForMember(f => f.SegmentoPrincipal, opt => opt.MapFrom<DataAccess.Mappings.CustomResolvers.CustomResolverSegmento>())
                .ForMember(f => f.NaturezaPrincipal, opt => opt.MapFrom<DataAccess.Mappings.CustomResolvers.CustomResolverNatureza>())
                .ForMember(f => f.Segmentos, opt => opt.UseDestinationValue())
                .ForMember(f => f.Naturezas, opt => opt.UseDestinationValue())
                .ForMember(f => f.FichaTecnicaEquipe, opt => opt.UseDestinationValue())
                .ForMember(f => f.PrincipaisMetasProjeto, opt => opt.UseDestinationValue())
                .ForMember(f => f.AtividadesEstrategiasDeAcao, opt => opt.UseDestinationValue())
                .ForMember(f => f.QuadroResumoDistribuicaoComercializacao, opt => opt.UseDestinationValue())
                .ForMember(f => f.FichaTecnicaConvidados, opt => opt.UseDestinationValue())
                .ForMember(f => f.QuadroResumoPecasDivulgacaoInsercaoCreditoFca, opt => opt.UseDestinationValue())
                .ForMember(f => f.ApoiosFinanceirosOutrasFontes, opt => opt.UseDestinationValue())
                .ForMember(f => f.PlanilhaOrcamentaria, opt => opt.UseDestinationValue())
                .ForMember(f => f.EstimativaReceita, opt => opt.UseDestinationValue())
                .ForMember(f => f.Links, opt => opt.UseDestinationValue());

            // Segment and nature maps ignore the audit members, so mapping them as elements of
            // Segmentos or Naturezas does not overwrite stored audit data.
            CreateMap<SegmentoModel, Segmento>()
                .ForMember(f => f.DataDaUltimaAlteracao, opt => opt.Ignore())
                .ForMember(f => f.DataDeCriacao, opt => opt.Ignore())
                .ForMember(f => f.UsuarioDaUltimaAlteracao, opt => opt.Ignore());

            CreateMap<NaturezaModel, Natureza>()
                .ForMember(f => f.DataDaUltimaAlteracao, opt => opt.Ignore())
                .ForMember(f => f.DataDeCriacao, opt => opt.Ignore())
                .ForMember(f => f.UsuarioDaUltimaAlteracao, opt => opt.Ignore());

            // Element map for FichaInscricao.Links, used through the
            // IList<FichaInscricaoLinkModel> converter below.
            CreateMap<FichaInscricaoLinkModel, FichaInscricaoLink>();

            CreateMap<DetalhamentoPrevisaoRecursosOutrasFontesModel, DetalhamentoPrevisaoRecursosOutrasFontes>();

            // Source and destination type names differ here, so only members with the same name on
            // both sides are copied.
            CreateMap<FichaInscricaoHabilitacaoModel, Habilitacao>();

            // One has-many converter per child collection of FichaInscricao. Each pairs with the
            // element map of the same types declared above.
            CreateMap<IList<SegmentoModel>, IList<Segmento>>()
                .ConvertUsing<CustomTypeHasManyConverter<SegmentoModel, Segmento>>();
            CreateMap<IList<NaturezaModel>, IList<Natureza>>()
                .ConvertUsing<CustomTypeHasManyConverter<NaturezaModel, Natureza>>();
            CreateMap<IList<PrincipaisMetasProjetoModel>, IList<PrincipaisMetasProjeto>>()
                .ConvertUsing<CustomTypeHasManyConverter<PrincipaisMetasProjetoModel, PrincipaisMetasProjeto>>();
            CreateMap<IList<AtividadesEstrategiasDeAcaoModel>, IList<AtividadesEstrategiasDeAcao>>()
                .ConvertUsing<CustomTypeHasManyConverter<AtividadesEstrategiasDeAcaoModel, AtividadesEstrategiasDeAcao>>();
            CreateMap<IList<QuadroResumoDistribuicaoComercializacaoModel>, IList<QuadroResumoDistribuicaoComercializacao>>()
                .ConvertUsing<CustomTypeHasManyConverter<QuadroResumoDistribuicaoComercializacaoModel, QuadroResumoDistribuicaoComercializacao>>();
            CreateMap<IList<FichaTecnicaEquipeModel>, IList<FichaTecnicaEquipe>>()
                .ConvertUsing<CustomTypeHasManyConverter<FichaTecnicaEquipeModel, FichaTecnicaEquipe>>();
            CreateMap<IList<FichaTecnicaConvidadosModel>, IList<FichaTecnicaConvidados>>()
                .ConvertUsing<CustomTypeHasManyConverter<FichaTecnicaConvidadosModel, FichaTecnicaConvidados>>();
            CreateMap<IList<QuadroResumoPecasDivulgacaoInsercaoCreditoFcaModel>, IList<QuadroResumoPecasDivulgacaoInsercaoCreditoFca>>()
                .ConvertUsing<CustomTypeHasManyConverter<QuadroResumoPecasDivulgacaoInsercaoCreditoFcaModel, QuadroResumoPecasDivulgacaoInsercaoCreditoFca>>();
            CreateMap<IList<ApoiosFinanceirosOutrasFontesModel>, IList<ApoiosFinanceirosOutrasFontes>>()
                .ConvertUsing<CustomTypeHasManyConverter<ApoiosFinanceirosOutrasFontesModel, ApoiosFinanceirosOutrasFontes>>();
            CreateMap<IList<PlanilhaOrcamentariaModel>, IList<PlanilhaOrcamentaria>>()
                .ConvertUsing<CustomTypeHasManyConverter<PlanilhaOrcamentariaModel, PlanilhaOrcamentaria>>();
            CreateMap<IList<EstimativaReceitaModel>, IList<EstimativaReceita>>()
                .ConvertUsing<CustomTypeHasManyConverter<EstimativaReceitaModel, EstimativaReceita>>();
            CreateMap<IList<FichaInscricaoLinkModel>, IList<FichaInscricaoLink>>()
                .ConvertUsing<CustomTypeHasManyConverter<FichaInscricaoLinkModel, FichaInscricaoLink>>();

            #endregion
            #region SubModelos Inscrição

            // Uploaded documents for guests, team members and intellectual property, plus general
            // attachments. Each reuses the FileModel-to-File member configuration through
            // IncludeBase.
            CreateMap<FichaTecnicaConvidadoCartaAceiteModel, FichaTecnicaConvidadoCartaAceite>()
                .IncludeBase<FileModel, File>();

            CreateMap<FichaTecnicaConvidadoCurriculoModel, FichaTecnicaConvidadoCurriculo>()
                .IncludeBase<FileModel, File>();

            CreateMap<FichaTecnicaEquipeCartaAceiteModel, FichaTecnicaEquipeCartaAceite>()
                .IncludeBase<FileModel, File>();

            CreateMap<FichaTecnicaEquipeCurriculoModel, FichaTecnicaEquipeCurriculo>()
                .IncludeBase<FileModel, File>();

            CreateMap<DeclaracaoProprietarioIntelectualModel, DeclaracaoProprietarioIntelectual>()
                .IncludeBase<FileModel, File>();

            CreateMap<FichaInscricaoAnexoModel, FichaInscricaoAnexo>()
                .IncludeBase<FileModel, File>();

            #endregion
            #region Habilitador

            // Only the audit members are ignored. All other members are copied by name.
            CreateMap<HabilitadorModel, Habilitador>()
                .ForMember(d => d.DataDeCriacao, opt => opt.Ignore())
                .ForMember(d => d.DataDaUltimaAlteracao, opt => opt.Ignore())
                .ForMember(d => d.UsuarioDaUltimaAlteracao, opt => opt.Ignore());

            #endregion
            #region Parecerista

            // Besides the ignored audit members, the two lists of linked registration forms keep
            // the entity's own instances rather than being replaced.
            CreateMap<PareceristaModel, Parecerista>()
                .ForMember(d => d.DataDeCriacao, opt => opt.Ignore())
                .ForMember(d => d.DataDaUltimaAlteracao, opt => opt.Ignore())
                .ForMember(d => d.UsuarioDaUltimaAlteracao, opt => opt.Ignore())
                .ForMember(d => d.FichasInscricaoAvaliacao, opt => opt.UseDestinationValue())
                .ForMember(d => d.FichasInscricaoRespostaRecurso, opt => opt.UseDestinationValue());
            #endregion
            #region Dirigente

            // Like Proponente, the three education and activity members come from dedicated
            // resolver classes, here the Dirigente variants.
            CreateMap<DirigenteModel, Dirigente>()
          .ForMember(f => f.Escolaridade, opt => opt.MapFrom<DataAccess.Mappings.CustomResolvers.CustomResolverDirigenteEscolaridade>())
          .ForMember(f => f.EscolaridadeSituacao, opt => opt.MapFrom<DataAccess.Mappings.CustomResolvers.CustomResolverDirigenteEscolaridadeSituacao>())
          .ForMember(f => f.Atuacao, opt => opt.MapFrom<DataAccess.Mappings.CustomResolvers.CustomResolverDirigenteAtuacao>());//Faz o mapeamento da injeção pra entidade

            #endregion
            #region Conselheiro

            // Configured the same way as Parecerista: audit members are ignored and both linked
            // form lists keep their existing instances.
            CreateMap<ConselheiroModel, Conselheiro>()
                .ForMember(d => d.DataDeCriacao, opt => opt.Ignore())
                .ForMember(d => d.DataDaUltimaAlteracao, opt => opt.Ignore())
                .ForMember(d => d.UsuarioDaUltimaAlteracao, opt => opt.Ignore())
                .ForMember(d => d.FichasInscricaoAvaliacao, opt => opt.UseDestinationValue())
                .ForMember(d => d.FichasInscricaoRespostaRecurso, opt => opt.UseDestinationValue());
            #endregion
            #region Avaliação

            // CriteriosAvaliacao keeps the evaluation's existing collection instead of receiving a
            // new one.
            CreateMap<FichaInscricaoAvaliacaoModel, FichaInscricaoAvaliacao>()
                .ForMember(f => f.CriteriosAvaliacao, opt => opt.UseDestinationValue());

            // Each criterion's Pontuacao and Criterio are filled by resolvers instead of being
            // copied from the model.
            CreateMap<FichaInscricaoAvaliacaoCriterioModel, FichaInscricaoAvaliacaoCriterio>()
                .ForMember(d => d.Pontuacao, opt => opt.MapFrom<DataAccess.Mappings.CustomResolvers.CustomResolverPontuacao>())
                .ForMember(d => d.Criterio, opt => opt.MapFrom<DataAccess.Mappings.CustomResolvers.CustomResolverCriterio>());

            #endregion
            #region AcoesPosteriores

            CreateMap<TipoAcoesPosterioresModel, TipoAcoesPosteriores>();

            // Element map for follow-up actions, with Tipo filled by a resolver rather than by the
            // TipoAcoesPosteriores map above it.
            CreateMap<AcoesPosterioresModel, AcoesPosteriores>()
                  .ForMember(d => d.Tipo, opt => opt.MapFrom<DataAccess.Mappings.CustomResolvers.CustomResolverTipoAcoesPosteriores>());

            #endregion
            #region Documentação

            // Post-approval document: Tipo is resolved, the list of linked forms is kept, audit
            // members are ignored, and the file members come from the FileModel-to-File base map.
            CreateMap<DocumentacaoModel, Documentacao>()
                .ForMember(d => d.Tipo, opt => opt.MapFrom<DataAccess.Mappings.CustomResolvers.CustomResolverTipoDocumentacao>())
                .ForMember(d => d.FichasVinculadas, opt => opt.UseDestinationValue())
                .ForMember(d => d.DataDeCriacao, opt => opt.Ignore())
                .ForMember(d => d.DataDaUltimaAlteracao, opt => opt.Ignore())
                .ForMember(d => d.UsuarioDaUltimaAlteracao, opt => opt.Ignore())
                .IncludeBase<FileModel, File>();

            #endregion
            #region Logo

            // Same configuration as Documentacao without a Tipo resolver: linked forms are kept,
            // audit members are ignored, and the base file mapping is included.
            CreateMap<LogoModel, Logo>()
                .ForMember(d => d.FichasVinculadas, opt => opt.UseDestinationValue())
                .ForMember(d => d.DataDeCriacao, opt => opt.Ignore())
                .ForMember(d => d.DataDaUltimaAlteracao, opt => opt.Ignore())
                .ForMember(d => d.UsuarioDaUltimaAlteracao, opt => opt.Ignore())
                .IncludeBase<FileModel, File>();

            #endregion
            #region Alteração

            // Mirrors Documentacao, with its own resolver for Tipo.
            CreateMap<AlteracaoModel, Alteracao>()
                .ForMember(d => d.Tipo, opt => opt.MapFrom<DataAccess.Mappings.CustomResolvers.CustomResolverTipoAlteracao>())
                .ForMember(d => d.FichasVinculadas, opt => opt.UseDestinationValue())
                .ForMember(d => d.DataDeCriacao, opt => opt.Ignore())
                .ForMember(d => d.DataDaUltimaAlteracao, opt => opt.Ignore())
                .ForMember(d => d.UsuarioDaUltimaAlteracao, opt => opt.Ignore())
                .IncludeBase<FileModel, File>();

            #endregion
            #region Formulario Trimestral

            // Quarterly form upload: linked forms are kept, audit members are ignored, and the
            // base file mapping is included.
            CreateMap<FormularioTrimestralModel, FormularioTrimestral>()
                .ForMember(d => d.FichasVinculadas, opt => opt.UseDestinationValue())
                .ForMember(d => d.DataDeCriacao, opt => opt.Ignore())
                .ForMember(d => d.DataDaUltimaAlteracao, opt => opt.Ignore())
                .ForMember(d => d.UsuarioDaUltimaAlteracao, opt => opt.Ignore())
                .IncludeBase<FileModel, File>();

            #endregion
            #region Catalogação

            // Same configuration as the quarterly form map.
            CreateMap<CatalogacaoProducaoCulturalModel, CatalogacaoProducaoCultural>()
                .ForMember(d => d.FichasVinculadas, opt => opt.UseDestinationValue())
                .ForMember(d => d.DataDeCriacao, opt => opt.Ignore())
                .ForMember(d => d.DataDaUltimaAlteracao, opt => opt.Ignore())
                .ForMember(d => d.UsuarioDaUltimaAlteracao, opt => opt.Ignore())
                .IncludeBase<FileModel, File>();

            #endregion
            #region Prestação de Contas

            // Same configuration as the other post-approval file maps.
            CreateMap<PrestacaoContasModel, PrestacaoContas>()
                .ForMember(d => d.FichasVinculadas, opt => opt.UseDestinationValue())
                .ForMember(d => d.DataDeCriacao, opt => opt.Ignore())
                .ForMember(d => d.DataDaUltimaAlteracao, opt => opt.Ignore())
                .ForMember(d => d.UsuarioDaUltimaAlteracao, opt => opt.Ignore())
                .IncludeBase<FileModel, File>();

            #endregion
            #region Funcionario

            // Only the audit members are ignored, so every other matching member on the employee
            // is copied from the model.
            CreateMap<FuncionarioModel, Funcionario>()
                .ForMember(d => d.DataDeCriacao, opt => opt.Ignore())
                .ForMember(d => d.DataDaUltimaAlteracao, opt => opt.Ignore())
                .ForMember(d => d.UsuarioDaUltimaAlteracao, opt => opt.Ignore());
            #endregion
        }
    }
}
