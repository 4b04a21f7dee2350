namespace FENSATOR.Entities.Enums
{
    /// <summary>
    /// State of a proposal form.
    /// </summary>
    public enum StatusFichaInscricao
    {
        EM_PREENCHIMENTO,
        FINALIZADA
    }
}
