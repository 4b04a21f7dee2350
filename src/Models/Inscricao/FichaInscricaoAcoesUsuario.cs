/*
 * Groups small models used around FichaInscricao entries: a code and title pair for listings, a
 * set of per-user action flags, nullable amounts with a named other source, and an evaluation that
 * carries its ficha's id.
 */
using FENSATOR.Models.ReferenciaConfiguracoes;
using FrameworkWebApi.Models;

namespace FENSATOR.Models.Inscricao
{
    public class FichaParaListagemModel
    {
        public int Codigo { get; set; }
        public string Titulo { get; set; }
    }

    public class AcoesFichaInscricaoUsuario
    {
        /// <summary>
        /// Each flag is set to false explicitly, so no action is allowed until a caller grants it;
        /// AtribuirSituacaoAprovacaoProjeto is left out here but still starts false as a bool
        /// default.
        /// </summary>
        public AcoesFichaInscricaoUsuario()
        {
            Visualizar = false;
            BaixarPdf = false;
            Editar = false;
            Excluir = false;
            VisualizarHabilitacao = false;
            Habilitar = false;
            AbrirRecursoParaHabilitacao = false;
            ResponderRecursoHabilitacao = false;
            VisualizarRespostaRecursoHabilitacao = false;
            VisualizarAvaliacao = false;
            Avaliar = false;
            AbrirRecursoParaAvaliacao = false;
            ResponderRecursoAvaliacao = false;
            VisualizarRespostaRecursoAvaliacao = false;
        }

        public bool Visualizar { get; set; }
        public bool BaixarPdf { get; set; }
        public bool Editar { get; set; }
        public bool Excluir { get; set; }
        public bool VisualizarHabilitacao { get; set; }
        public bool Habilitar { get; set; }
        public bool AbrirRecursoParaHabilitacao { get; set; }
        public bool ResponderRecursoHabilitacao { get; set; }
        public bool VisualizarRespostaRecursoHabilitacao { get; set; }
        public bool VisualizarAvaliacao { get; set; }
        public bool Avaliar { get; set; }
        public bool AbrirRecursoParaAvaliacao { get; set; }
        public bool ResponderRecursoAvaliacao { get; set; }
        public bool VisualizarRespostaRecursoAvaliacao { get; set; }

        public bool AtribuirSituacaoAprovacaoProjeto { get; set; }
    }

    public class DetalhamentoPrevisaoRecursosOutrasFontesModel : Model
    {
        /// <summary>
        /// Nullable decimals keep an amount that was never entered distinct from an entered zero.
        /// </summary>
        public decimal? RecursosPropriosProponente { get; set; }
        public decimal? ReceitaPrevista { get; set; }
        public string OutraFonteApoiadora { get; set; }
        public decimal? ValorOutraFonteApoiadora { get; set; }
    }

    /// <summary>
    /// Inherits every evaluation field, including the computed NotaFinal, and adds the owning
    /// ficha's IdFichaInscricao, which is 0 until set.
    /// </summary>
    public class AvaliacaoFichaInscricaoModel : FichaInscricaoAvaliacaoModel
    {
        public int IdFichaInscricao { get; set; }
    }
}
