namespace FENSATOR.Entities.Enums
{
    /// <summary>
    /// Ids of the rows of fensator.tipo_acoes_posteriores.
    /// </summary>
    public enum TipoAcaoEnum
    {
        ManipulacaoDocumentos = 1,
        AprovacaoLogo = 2,
        AlteracaoDemaisBtn = 3,
        FormularioEstreia = 4,
        RelatorioPosProducao = 5,
        PrestacaoContas = 6,
        Catalogacao = 7
    }
}
