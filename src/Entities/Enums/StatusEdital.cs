namespace FENSATOR.Entities.Enums
{
    /// <summary>
    /// State of a call, derived from the end of its last phase.
    /// </summary>
    public enum StatusEdital
    {
        EM_ANDAMENTO,
        FINALIZADO
    }
}
