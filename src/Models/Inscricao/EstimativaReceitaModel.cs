/*
 * Data model for one estimated revenue line: a product name and a decimal value.
 */
namespace FENSATOR.Models.Inscricao
{
    public class EstimativaReceitaModel : FrameworkWebApi.Models.Model
    {
        public string Produto { get; set; }
        public decimal Valor { get; set; }
    }
}
