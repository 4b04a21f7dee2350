namespace FENSATOR.Entities.Enums
{
    /// <summary>
    /// Ids of the rows of fensator.atuacao that the applicant's rules name.
    /// </summary>
    public static class AtuacaoEnum
    {
        public const int Estudante = 1;
        public const int NaoTrabalha = 5;
        public const int Outra = 6;
    }
}
