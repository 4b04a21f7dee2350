/*
 * Data model for one budget sheet line; Total is a stored field like the others, and nothing here
 * computes it from Quantidade, QuantidadeUnidade and ValorUnitario.
 */
namespace FENSATOR.Models.Inscricao
{
    public class PlanilhaOrcamentariaModel : FrameworkWebApi.Models.Model
    {
        public TipoLancamentoPlanilhaOrcamentariaModel Tipo { get; set; }
        public string Descricao { get; set; }
        public decimal Quantidade { get; set; }
        public string Unidade { get; set; }
        public decimal QuantidadeUnidade { get; set; }
        public decimal ValorUnitario { get; set; }
        public decimal Total { get; set; }

    }
}
