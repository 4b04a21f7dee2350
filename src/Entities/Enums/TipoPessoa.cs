namespace FENSATOR.Entities.Enums
{
    /// <summary>
    /// Kind of applicant: a natural person (CPF) or a company (CNPJ).
    /// </summary>
    public enum TipoPessoa
    {
        FISICA,
        JURIDICA
    }
}
