/*
 * Registers the AutoMapper maps that turn entities into models, in one direction only; AutoMapper
 * runs this constructor once when the profile is added to its configuration, and later calls such
 * as IMapper.Map use the stored maps. Members are matched by name unless a map says otherwise.
 * Nested entities are converted with their own registered maps, so a parent map depends on its
 * children's maps being registered too.
 */
using AutoMapper;
using FENSATOR.Entities;
using FENSATOR.Entities.PosAprovacao;
using FENSATOR.Models;
using FENSATOR.Models.PosAprovacao;
using FrameworkWebApi.Entities;
using FrameworkWebApi.Models;
using FENSATOR.Entities.Enums;
using FrameworkWebApi.Utilities.TypesSafe;
using FrameworkWebApi.Mappers;
using FENSATOR.Models.Inscricao;
using FENSATOR.Entities.Inscricao;

namespace FENSATOR.Mappers
{
    public class EntityToModelMappingsProfile : Profile
    {
        public EntityToModelMappingsProfile()
        {
            // Open generic map: AutoMapper closes it for each TypeSafeEnumGeneric<T> source, fills
            // the two type parameters of the converter from the source and destination types, and
            // lets ConvertUsing build the whole TypeSafeEnumModel instead of copying members one
            // by one.
            CreateMap(typeof(TypeSafeEnumGeneric<>), typeof(TypeSafeEnumModel))
                .ConvertUsing(typeof(CustomTypeTypeSafeEnumEntityToModelConverter<,>));

            // The qualified name picks the Menu type from Entities.Enums.
            CreateMap<Entities.Enums.Menu, MenuModel>();
            // Referencia is never filled from the entity and stays at its default; ignoring it
            // also keeps configuration validation from reporting it as unmapped.
            CreateMap<ReferenciaConfiguracoes, ReferenciaConfiguracoesModel>()
                .ForMember(x => x.Referencia, opt => opt.Ignore());
            CreateMap<Edital, EditalModel>();
            CreateMap<Fase, FaseModel>();
            CreateMap<Role, RoleModel>();
            CreateMap<Modalidade, ModalidadeModel>();
            CreateMap<Modulo, ModuloModel>();
            CreateMap<CriterioAvaliacao, CriterioAvaliacaoModel>();
            CreateMap<PontuacaoAvaliacao, PontuacaoAvaliacaoModel>();
            CreateMap<TipoFase, TipoFaseModel>();
            CreateMap<TipoDocumento, TipoDocumentoModel>();

            CreateMap<Segmento, SegmentoModel>();
            CreateMap<Natureza, NaturezaModel>();
            CreateMap<FichaInscricao, FichaInscricaoModel>();
            CreateMap<PrincipaisMetasProjeto, PrincipaisMetasProjetoModel>();
            CreateMap<AtividadesEstrategiasDeAcao, AtividadesEstrategiasDeAcaoModel>();
            CreateMap<TipoAtividadesEstrategiasDeAcao, TipoAtividadesEstrategiasDeAcaoModel>();
            CreateMap<QuadroResumoDistribuicaoComercializacao, QuadroResumoDistribuicaoComercializacaoModel>();
            CreateMap<FichaTecnicaEquipe, FichaTecnicaEquipeModel>();
            CreateMap<FichaTecnicaConvidados, FichaTecnicaConvidadosModel>();
            CreateMap<PlanoDivulgacao, PlanoDivulgacaoModel>();
            CreateMap<QuadroResumoPecasDivulgacaoInsercaoCreditoFca, QuadroResumoPecasDivulgacaoInsercaoCreditoFcaModel>();
            CreateMap<ApoiosFinanceirosOutrasFontes, ApoiosFinanceirosOutrasFontesModel>();
            CreateMap<GeracaoRenda, GeracaoRendaModel>();
            CreateMap<PlanilhaOrcamentaria, PlanilhaOrcamentariaModel>();
            CreateMap<FormularioProjetoFormacao, FormularioProjetoFormacaoModel>();
            CreateMap<EstimativaReceita, EstimativaReceitaModel>();
            CreateMap<FichaInscricaoAvaliacao, FichaInscricaoAvaliacaoModel>();
            CreateMap<FichaInscricaoAvaliacaoCriterio, FichaInscricaoAvaliacaoCriterioModel>();
            // The model's name does not match the entity's, so the pair has to be given explicitly
            // here.
            CreateMap<Habilitacao, FichaInscricaoHabilitacaoModel>();
            CreateMap<DetalhamentoPrevisaoRecursosOutrasFontes, DetalhamentoPrevisaoRecursosOutrasFontesModel>();
            CreateMap<TipoLancamentoPlanilhaOrcamentaria, TipoLancamentoPlanilhaOrcamentariaModel>();
            // IncludeBase reuses the member setup of the File to FileModel map, so the base file
            // fields are copied in the same way for every attachment type. That base map must
            // exist in the same configuration for this map to build.
            CreateMap<FichaTecnicaConvidadoCartaAceite, FichaTecnicaConvidadoCartaAceiteModel>()
                .IncludeBase<File, FileModel>();
            CreateMap<FichaTecnicaConvidadoCurriculo, FichaTecnicaConvidadoCurriculoModel>()
                .IncludeBase<File, FileModel>();
            CreateMap<FichaTecnicaEquipeCurriculo, FichaTecnicaEquipeCurriculoModel>()
                .IncludeBase<File, FileModel>();
            CreateMap<FichaTecnicaEquipeCartaAceite, FichaTecnicaEquipeCartaAceiteModel>()
                .IncludeBase<File, FileModel>();
            CreateMap<DeclaracaoProprietarioIntelectual, DeclaracaoProprietarioIntelectualModel>()
                .IncludeBase<File, FileModel>();
            CreateMap<FichaInscricaoAnexo, FichaInscricaoAnexoModel>()
                .IncludeBase<File, FileModel>();

            CreateMap<FichaInscricaoLink, FichaInscricaoLinkModel>();

            // Senha is ignored, so a model produced from a Proponente never carries the entity's
            // Senha value.
            CreateMap<Proponente, ProponenteModel>()
                .ForMember(d => d.Senha, opt => opt.Ignore());
            CreateMap<Dirigente, DirigenteModel>();
            CreateMap<Escolaridade, EscolaridadeModel>();
            CreateMap<EscolaridadeSituacao, EscolaridadeSituacaoModel>();
            CreateMap<Endereco, EnderecoModel>();
            CreateMap<Atuacao, AtuacaoModel>();
            CreateMap<DeclaracaoProponente, DeclaracaoProponenteModel>()
                .IncludeBase<File, FileModel>();
            CreateMap<DeclaracaoDirigente, DeclaracaoDirigenteModel>()
                .IncludeBase<File, FileModel>();

            CreateMap<Habilitador, HabilitadorModel>();
            CreateMap<Parecerista, PareceristaModel>();
            CreateMap<Conselheiro, ConselheiroModel>();
            CreateMap<TipoAcoesPosteriores, TipoAcoesPosterioresModel>();
            CreateMap<AcoesPosteriores, AcoesPosterioresModel>();
            // These post-approval entities use the same File base map as the attachment types
            // above.
            CreateMap<Documentacao, DocumentacaoModel>()
                .IncludeBase<File, FileModel>();
            CreateMap<Logo, LogoModel>()
                .IncludeBase<File, FileModel>();
            CreateMap<Alteracao, AlteracaoModel>()
                .IncludeBase<File, FileModel>();
            CreateMap<FormularioTrimestral, FormularioTrimestralModel>()
                .IncludeBase<File, FileModel>();
            CreateMap<CatalogacaoProducaoCultural, CatalogacaoProducaoCulturalModel>()
                .IncludeBase<File, FileModel>();
            CreateMap<PrestacaoContas, PrestacaoContasModel>()
                .IncludeBase<File, FileModel>();

            // A plain convention map, so every matching member name is copied.
            CreateMap<Funcionario, FuncionarioModel>();
        }
    }
}
