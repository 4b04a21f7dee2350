/*
 * Five const int codes, 1 to 5; constants are copied into calling assemblies, so changing one
 * needs those rebuilt.
 */
namespace FENSATOR.Entities.Common
{
    /// <summary>
    /// Values of FormularioProjetoFormacao.Tipo.
    /// </summary>
    public static class TipoFormacaoEnum
    {
        public const int Curso = 1;
        public const int Oficina = 2;
        public const int Seminario = 3;
        public const int Residencia = 4;
        public const int Intercambio = 5;
    }
}
