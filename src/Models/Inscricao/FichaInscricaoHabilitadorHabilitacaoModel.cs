/*
 * View model combining a ficha title, three phase flags and the ficha's
 * FichaInscricaoHabilitacaoModel; every flag defaults to false.
 */
namespace FENSATOR.Models.Inscricao
{
    public class FichaInscricaoHabilitadorHabilitacaoModel
    {
        public string TituloFichaInscricao { get; set; }
        public bool FichaFaseHabilitacao { get; set; }
        public bool FichaFaseRecursoHabilitacao { get; set; }
        public bool FichaFaseRespostaRecursoHabilitacao { get; set; }

        public FichaInscricaoHabilitacaoModel Habilitacao { get; set; }
    }
}
