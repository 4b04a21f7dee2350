/*
 * Data model for one distribution and sales row with quantities, unit price and estimated revenue;
 * Total and both revenue fields are stored as given, not derived here from the quantities and
 * ValorUnitario.
 */
namespace FENSATOR.Models.Inscricao
{
    public class QuadroResumoDistribuicaoComercializacaoModel : FrameworkWebApi.Models.Model
    {
        public string Descricao { get; set; }
        public int Total { get; set; }
        public int QuantidadeDistribuidaGratuitaSeduce { get; set; }
        public int QuantidadeDistribuidaGratuitaOutros { get; set; }
        public int QuantidadeDisponivelVendaNormal { get; set; }
        public int QuantidadeDisponivelVendaMeia { get; set; }
        public decimal ValorUnitario { get; set; }
        public decimal ReceitaEstimadaVendaNormal { get; set; }
        public decimal ReceitaEstimadaVendaMeia { get; set; }
    }
}
