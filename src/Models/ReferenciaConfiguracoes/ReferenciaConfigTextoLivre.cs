/*
 * Nine independent Usar flags with no constructor, so each is false until set; a fresh
 * ReferenciaConfigModel, as FichaInscricaoAcoesUsuarioModel creates, therefore has every one of
 * them off.
 */
namespace FENSATOR.Models.ReferenciaConfiguracoes

{
    public class ReferenciaConfigTextoLivre
    {
        public bool UsarResumoProjeto { get; set; }

        public bool UsarDescricaoProjeto { get; set; }

        public bool UsarObjetivoProjeto { get; set; }

        public bool UsarJustificativaProjeto { get; set; }

        public bool UsarObservacoesAdicionais { get; set; }

        public bool UsarPlanoGerenciamentoProposta { get; set; }

        public bool UsarAcessibilidadeProjeto { get; set; }

        public bool UsarDemocratizacaoProjeto { get; set; }

        public bool UsarDesdobramentoProjeto { get; set; }
    }

}
