/*
 * Groups reference settings: one flag plus nested segment and free-text configs, both pre-created,
 * so neither is null by default.
 */
namespace FENSATOR.Models.ReferenciaConfiguracoes

{
    public class ReferenciaConfigModel
    {

        public bool DetalharRecursosUtilizados { get; set; }

        public ReferenciaConfigSegmentoModel Segmento { get; set; } = new ReferenciaConfigSegmentoModel();

        public ReferenciaConfigTextoLivre TextoLivre { get; set; } = new ReferenciaConfigTextoLivre();
    }

}
