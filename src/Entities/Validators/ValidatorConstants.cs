/*
 * Holds the shared message templates and size limits that the entity validators fill with field
 * names and compare against description lengths.
 */
using FrameworkWebApi.Validations;


namespace FENSATOR.Entities.Validators
{
    public static class ValidatorConstants
    {
        public const string EXTENSAO_PDF = "pdf";
        /// <summary>
        /// The {0} slot takes the field name; this form starts with the feminine article 'A', and
        /// the next starts with 'O'.
        /// </summary>
        public const string MENSAGEM_A_CAMPO_OBRIGATORIO = "A {0} é obrigatória.";
        public const string MENSAGEM_O_CAMPO_OBRIGATORIO = "O {0} é obrigatória.";
        /// <summary>
        /// Validators compare lengths with &lt;=, so a text of exactly the limit, such as 100
        /// characters, passes.
        /// </summary>
        public const int TAMANHO_14_CARACTERES = 14;
        public const int TAMANHO_30_CARACTERES = 30;
        public const int TAMANHO_100_CARACTERES = 100;
        public const int TAMANHO_150_CARACTERES = 150;
        public const int TAMANHO_250_CARACTERES = 250;
        /// <summary>
        /// These texts state their limits literally, so they must change together with
        /// TAMANHO_100_CARACTERES and TAMANHO_150_CARACTERES.
        /// </summary>
        public const string MENSAGEM_A_CAMPO_MAXIMO_100_CARACTERES = "A {0} deve ter o tamanho máximo de 100 caracteres.";
        public const string MENSAGEM_A_CAMPO_MAXIMO_150_CARACTERES = "A {0} deve ter o tamanho máximo de 150 caracteres.";
        public const string MENSAGEM_REFERENCIA_OBRIGATORIA = "A referência é obrigatória.";
        public static readonly decimal TAMANHO_MAXIMO_ARQUIVO_MB = 20M;
    }
}
