/*
 * Lists the fixed set of menu entries as type-safe enum instances. Each entry pairs a display
 * label held in Id with the URL suffix of its route. ToModel converts an entry to MenuModel
 * through AutoMapper.
 */
using FENSATOR.Models;
using FrameworkWebApi.Utilities.TypesSafe;

namespace FENSATOR.Entities.Enums
{
    public sealed class Menu : TypeSafeEnumGeneric<Menu>
    {
        /// <summary>
        /// Can hold slashes for nested routes, as in "habilitacao/recurso/resposta".
        /// </summary>
        public string UrlSufix { get; private set; }

        /// <summary>
        /// Some entries use nameof, so Id equals the field name. Others use a label with accents or
        /// spaces. For example, Documentacao has Id "Documentação" and suffix "aprovacao", so Id,
        /// field name and suffix do not have to match.
        /// </summary>
        public static readonly Menu Home                    = new Menu { Id = nameof(Home), UrlSufix = "home" };
        public static readonly Menu Edital                  = new Menu { Id = nameof(Edital), UrlSufix = "edital" };
        public static readonly Menu Documentacao            = new Menu { Id = "Documentação", UrlSufix = "aprovacao" };
        public static readonly Menu Logo                    = new Menu { Id = "Logo", UrlSufix = "logoAprovacao" };
        public static readonly Menu Alteracao               = new Menu { Id = "Alteração", UrlSufix = "alteracaoAprovacao" };
        public static readonly Menu Habilitador             = new Menu { Id = nameof(Habilitador), UrlSufix = "habilitador" };
        public static readonly Menu Parecerista             = new Menu { Id = nameof(Parecerista), UrlSufix = "parecerista" };
        public static readonly Menu Conselheiro             = new Menu { Id = nameof(Conselheiro), UrlSufix = "conselheiro" };
        public static readonly Menu Proponente              = new Menu { Id = "Proponente", UrlSufix = "proponente/editar" };
        public static readonly Menu Inscricao               = new Menu { Id = "Inscrição", UrlSufix = "inscricao" };
        public static readonly Menu Habilitacao             = new Menu { Id = "Habilitação", UrlSufix = "habilitacao" };
        public static readonly Menu HabilitacaoRecurso      = new Menu { Id = "Habilitação - Recurso", UrlSufix = "habilitacao/recurso" };
        public static readonly Menu HabilitacaoRespostaRecurso = new Menu { Id = "Habilitação - Resposta Rec.", UrlSufix = "habilitacao/recurso/resposta" };
        public static readonly Menu Avaliacao               = new Menu { Id = "Avaliação", UrlSufix = "avaliacao" };
        public static readonly Menu AvaliacaoRecurso        = new Menu { Id = "Avaliação - Recurso", UrlSufix = "avaliacao/recurso" };
        public static readonly Menu AvaliacaoRespostaRecurso= new Menu { Id = "Avaliação - Resposta Rec.", UrlSufix = "avaliacao/recurso/resposta" };
        public static readonly Menu Catalogo                = new Menu { Id = "Catálogo", UrlSufix = "catalogo" };
        /// <summary>
        /// The label is "Funcionários" while the suffix is "funcionario", so code must not derive
        /// one from the other.
        /// </summary>
        public static readonly Menu FuncionarioFENSATOR          = new Menu { Id = "Funcionários", UrlSufix = "funcionario" };
        public static readonly Menu PainelControleFuncionarioFENSATOR = new Menu { Id = "Painel de Controle", UrlSufix = "painelControle" };
        public static readonly Menu Auditoria               = new Menu { Id = "Auditores", UrlSufix = "auditor" };
        public static readonly Menu FormularioTrimestral    = new Menu { Id = "Formulário Trimestral", UrlSufix = "formularioTrimestralAprovacao" };
        public static readonly Menu Catalogacao             = new Menu { Id = "Catalogação", UrlSufix = "catalogacaoAprovacao" };
        public static readonly Menu PrestacaoContas         = new Menu { Id = "Prestação de Contas", UrlSufix = "prestacaoContasAprovacao" };
        /// <summary>
        /// Both Id and UrlSufix are null here, so any code that reads these values must handle null
        /// for this entry.
        /// </summary>
        public static readonly Menu Separador               = new Menu { Id = null, UrlSufix = null };

        /// <summary>
        /// Uses the static AutoMapper.Mapper, so a Menu-to-MenuModel mapping must be configured
        /// before this is called.
        /// </summary>
        public MenuModel ToModel() => AutoMapper.Mapper.Map<MenuModel>(this);
    }
}
