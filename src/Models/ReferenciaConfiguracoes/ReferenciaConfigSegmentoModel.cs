/*
 * A UsarSegmentoPrincipal flag and an integer maximum, zero until set.
 */
namespace FENSATOR.Models.ReferenciaConfiguracoes

{
    public class ReferenciaConfigSegmentoModel
    {
        public bool UsarSegmentoPrincipal { get; set; }

        public int QuantidadeMaximaSegmentos { get; set; }
    }

}
