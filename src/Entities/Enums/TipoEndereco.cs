namespace FENSATOR.Entities.Enums
{
    /// <summary>
    /// Kind of address.
    /// </summary>
    public enum TipoEndereco
    {
        RESIDENCIAL,
        COMERCIAL
    }
}
