/*
 * Defines seven numbered phases of the registration process as type-safe enum instances. Their
 * codes are grouped into static lists, both by role and by stage, and FasesPorRole maps a role
 * name to one of those lists.
 */
using FrameworkWebApi.Utilities.TypesSafe;
using System.Collections.Generic;

namespace FENSATOR.Entities.Enums
{
    public class TipoFaseEnum : TypeSafeEnumGeneric<TipoFaseEnum>
    {
        public int CodigoTipo { get; private set; }
        public string Descricao { get; private set; }

        /// <summary>
        /// Id holds the same number as CodigoTipo, as a string.
        /// </summary>
        public static readonly TipoFaseEnum Inscricao = new TipoFaseEnum { Id = "1", CodigoTipo = 1, Descricao = "Inscrição" };
        public static readonly TipoFaseEnum Habilitacao = new TipoFaseEnum { Id = "2", CodigoTipo = 2, Descricao = "Habilitação" };
        public static readonly TipoFaseEnum RecursoHabilitacao = new TipoFaseEnum { Id = "3", CodigoTipo = 3, Descricao = "Recurso da Habilitação" };
        public static readonly TipoFaseEnum RespostaRecursoHabilitacao = new TipoFaseEnum { Id = "4", CodigoTipo = 4, Descricao = "Resposta do Recurso da Habilitação" };
        public static readonly TipoFaseEnum Avaliacao = new TipoFaseEnum { Id = "5", CodigoTipo = 5, Descricao = "Avaliação" };
        public static readonly TipoFaseEnum RecursoAvaliacao = new TipoFaseEnum { Id = "6", CodigoTipo = 6, Descricao = "Recurso da Avaliação" };
        public static readonly TipoFaseEnum RespostaRecursoAvaliacao = new TipoFaseEnum { Id = "7", CodigoTipo = 7, Descricao = "Resposta do Recurso da Avaliação" };

        /// <summary>
        /// These lists read CodigoTipo from the instances above. That works because static
        /// initializers run in declaration order; placed above the instances, they would throw
        /// during type initialization.
        /// </summary>
        public static readonly List<int> FasesPessoaAvaliador = new List<int> { Avaliacao.CodigoTipo, RespostaRecursoAvaliacao.CodigoTipo };
        public static readonly List<int> FasesHabilitador = new List<int> { Habilitacao.CodigoTipo, RespostaRecursoHabilitacao.CodigoTipo };

        /// <summary>
        /// Stage lists include the appeal phase itself, while role lists hold only the phases where
        /// the role acts. For example, FasesAvaliacao is [5, 6, 7] but FasesPessoaAvaliador is [5,
        /// 7].
        /// </summary>
        public static readonly List<int> FasesAvaliacao = new List<int> { Avaliacao.CodigoTipo, RecursoAvaliacao.CodigoTipo, RespostaRecursoAvaliacao.CodigoTipo};
        public static readonly List<int> FasesHabilitacao = new List<int> { Habilitacao.CodigoTipo, RecursoHabilitacao.CodigoTipo, RespostaRecursoHabilitacao.CodigoTipo };
        public static readonly List<int> FasesRecursoAvaliacao = new List<int> { RecursoAvaliacao.CodigoTipo, RespostaRecursoAvaliacao.CodigoTipo };



        /// <summary>
        /// The match is exact and case-sensitive, so "Habilitador" falls to default. Known roles
        /// get the shared static list, so anything added to it by a caller is seen by every later
        /// caller. Unknown roles get a fresh empty list.
        /// </summary>
        public static List<int> FasesPorRole(string role)
        {
            switch (role)
            {
                case "habilitador":
                    return FasesHabilitador;
                case "parecerista":
                case "conselheiro":
                    return FasesPessoaAvaliador;
                default:
                    return new List<int>();
            }
        }
    }
}
