/*
 * Holds compile-time string constants: two boolean-like text values and a set of lowercase
 * snake_case key names, kept in one static class so every caller uses the same spelling.
 */
namespace FENSATOR.Utilities
{
    public static class ReferenciaConfigConstants
    {
        /// <summary>
        /// Booleans kept as lowercase text; default string equality is ordinal and case-sensitive,
        /// so "True" would not match these.
        /// </summary>
        public const string VALUE_TRUE  = "true";
        public const string VALUE_FALSE = "false";
        /// <summary>
        /// Const values are copied into each assembly compiled against them, so changing one
        /// requires rebuilding those assemblies too.
        /// </summary>
        public const string SEGMENTO_PRINCIPAL     = "segmento_principal";
        public const string SEGMENTO_QUANTIDADE_MAXIMA = "segmento_quantidade_maxima";
        public const string RESUMO_PROJETO         = "resumo_projeto";
        public const string DESCRICAO_PROJETO      = "descricao_projeto";
        public const string OBJETIVO_PROJETO       = "objetivo_projeto";
        public const string JUSTIFICATIVA_PROJETO  = "justificativa_projeto";
        public const string OBSERVACOES_ADICIONAIS = "observacoes_adicionais";
        public const string PLANO_GERENCIAMENTO_PROPOSTA = "plano_gerenciamento_proposta";
        public const string ACESSIBILIDADE_PROJETO       = "acessibilidade_projeto";
        public const string DEMOCRATIZACAO_PROJETO       = "democratizacao_projeto";
        public const string DESDOBRAMENTO_PROJETO        = "desdobramento_projeto";
        /// <summary>
        /// The name and the value use different wording, so searching for one will not find the
        /// other.
        /// </summary>
        public const string DETALHAR_RECURSO_OUTRAS_FONTES = "detalhar_apoios_financeiros_outras_fontes";
    }
}
