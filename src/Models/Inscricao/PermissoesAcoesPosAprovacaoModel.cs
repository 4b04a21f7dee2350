/*
 * Seven independent permission flags held by EditaisFichasInscricaoModel; with no constructor,
 * each starts false until set.
 */
namespace FENSATOR.Models.Inscricao
{
    public class PermissoesAcoesPosAprovacaoModel
    {
        public bool EnviarDocumentacao { get; set; }
        public bool AprovacaoLogo { get; set; }
        public bool AlteracaoProjeto { get; set; }
        public bool FormularioEstreia { get; set; }
        public bool RelatorioMensal { get; set; }
        public bool PrestacaoContas { get; set; }
        public bool Catalogacao { get; set; }
    }
}
