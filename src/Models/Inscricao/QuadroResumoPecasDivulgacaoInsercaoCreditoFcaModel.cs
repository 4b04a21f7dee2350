/*
 * Data model for one publicity piece row with Descricao, TamanhoDuracao and
 * PosicaoLogomarcaFraseApoioFca, all strings.
 */
namespace FENSATOR.Models.Inscricao
{
    public class QuadroResumoPecasDivulgacaoInsercaoCreditoFcaModel : FrameworkWebApi.Models.Model
    {
        public string Descricao { get; set; }
        public string TamanhoDuracao { get; set; }
        public string PosicaoLogomarcaFraseApoioFca { get; set; }
    }
}
