/*
 * Adds, to the base listing model, the call's name and codes and four counters of the items linked
 * to a form.
 */
namespace FENSATOR.Models.Inscricao
{
    /// <summary>
    /// One approved form with the counts of the post-approval items linked to it.
    /// </summary>
    public class FichaParaAprovacaoModel : FichaParaListagemModel
    {
        public string Edital { get; set; }
        public int Documentos { get; set; }
        public int Avaliados { get; set; }
        public int Aprovados { get; set; }
        public int Reprovados { get; set; }
        public int CodigoEdital { get; set; }
        public int CodigoModalidade { get; set; }
    }

    /// <summary>
    /// Five empty subclasses: each carries exactly the base's data and differs from the others only
    /// in its type.
    /// </summary>
    public class FichaParaAprovacaoDocumentosModel : FichaParaAprovacaoModel { }
    public class FichaParaAprovacaoLogosModel : FichaParaAprovacaoModel { }
    public class FichaParaAprovacaoAlteracaoModel : FichaParaAprovacaoModel { }
    public class FichaParaAprovacaoFormularioTrimestralModel : FichaParaAprovacaoModel { }
    public class FichaParaAprovacaoPrestacaoContasModel : FichaParaAprovacaoModel { }
}
