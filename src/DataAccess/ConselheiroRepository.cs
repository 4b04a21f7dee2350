/*
 * Loads councillors that match a condition and attaches to each one the registration forms linked
 * to them for the current reference year. For each councillor it runs two native SQL id queries
 * and then up to two form lookups. Both queries read UserHelpper.ReferenceYear, so that value must
 * be set before GetConselheiros is called. SpecificFields supplies a projection that copies only
 * Id and the basic personal fields into a new Conselheiro, leaving the form collections to
 * GetConselheiros.
 */
using FrameworkWebApi.DataAccess.NH;
using FENSATOR.Entities.Inscricao;
using System;
using System.Linq;
using FrameworkWebApi.Entities;
using FENSATOR.Entities;
using System.Linq.Expressions;
using System.Collections.Generic;
using FENSATOR.Utilities;
using FENSATOR.DataAccess;

namespace FENSATOR.DataAccess
{
    public class ConselheiroRepository : EntityNHRepository<Conselheiro>
    {
        /// <summary>
        /// Each councillor costs two queries plus up to two form lookups, so the work grows with
        /// the number of councillors the condition returns.
        /// </summary>
        public IList<Conselheiro> GetConselheiros(Expression<Func<Conselheiro, bool>> condicao)
        {
            var usuario = GetUserFromContext();
            // The base Get applies the caller's condition. The entities it returns are filled in
            // place and this same list is returned.
            var conselheiros = base.Get(condicao);
            foreach (var conselheiro in conselheiros)
            {
                
                var id = conselheiro.Id;

                // Fetches the ids of forms linked to this councillor through
                // conselheiro_inscricao, limited to the reference year. The interpolated table
                // name is a constant literal, while the councillor id and the year are passed as
                // named parameters.
                var aux  = Session.CreateSQLQuery($@"select i.id_ficha_inscricao from fensator.conselheiro p  Inner join {"fensator.conselheiro_inscricao"} i on i.id_conselheiro = p.id 
                                 Inner Join Fensator.ficha_inscricao Fic on Fic.id = I.id_ficha_inscricao Inner Join Fensator.edital Edt on Edt.id = Fic.id_edital
                                 Inner Join Fensator.referencia Ref on Ref.id = Edt.id_referencia where p.id = :idConselheiro  and ref.ano = :ano")
                                 .SetInt32("idConselheiro", id)
                                 .SetInt32("ano", UserHelpper.ReferenceYear);

                // Ids are read as nullable ints so that a null coming out of the join can be
                // caught by the check below.
                var idsFichasAvaliacao = aux.List<int?>();

                // Same query shape as above, but it goes through conselheiro_avaliacao_inscricao;
                // these ids fill FichasInscricaoRespostaRecurso.
                aux  = Session.CreateSQLQuery($@"select i.id_ficha_inscricao from fensator.conselheiro p  Inner join {"fensator.conselheiro_avaliacao_inscricao"} i on i.id_conselheiro = p.id 
                                 Inner Join Fensator.ficha_inscricao Fic on Fic.id = I.id_ficha_inscricao Inner Join Fensator.edital Edt on Edt.id = Fic.id_edital
                                 Inner Join Fensator.referencia Ref on Ref.id = Edt.id_referencia where p.id = :idConselheiro  and ref.ano = :ano")
                                 .SetInt32("idConselheiro", id)
                                 .SetInt32("ano", UserHelpper.ReferenceYear);

                var idsFichasRespostaRecursoAvaliacao = aux.List<int?>();

                // A new form repository is created on every pass of the loop.
                var repFichas = new FichaInscricaoRepository();

                // Only the first id is checked for null. When the list is empty or starts with
                // null, FichasInscricaoAvaliacao keeps whatever the base Get loaded. With ids [5,
                // 8], forms 5 and 8 are loaded through Contains.
                if (idsFichasAvaliacao != null && idsFichasAvaliacao.Count > 0 && idsFichasAvaliacao[0] != null)
                {
                    conselheiro.FichasInscricaoAvaliacao = repFichas.Get(x => idsFichasAvaliacao.Contains(x.Id));
                }

                // Same rule as the block above, applied to the appeal-response list.
                if (idsFichasRespostaRecursoAvaliacao != null && idsFichasRespostaRecursoAvaliacao.Count > 0 && idsFichasRespostaRecursoAvaliacao[0] != null)
                {
                    conselheiro.FichasInscricaoRespostaRecurso = repFichas.Get(x => idsFichasRespostaRecursoAvaliacao.Contains(x.Id));
                }
            }

            return conselheiros;
        }

        /// <summary>
        /// Builds, as an expression tree, the projection conselheiro =&gt; new Conselheiro { Id,
        /// Cpf, DataNascimento, Email, NomeCompleto, Telefone, Usuario, Status }. The Id accessors
        /// are looked up on Entity with non-public flags, so a non-public setter still binds. If a
        /// property is renamed or changes type, GetMethod returns null and building the expression
        /// throws.
        /// </summary>
        protected override Expression<Func<Conselheiro, Conselheiro>> SpecificFields()
        {

            var conselheiro = Expression.Parameter(typeof(Conselheiro), "conselheiro");

            return Expression.Lambda<Func<Conselheiro, Conselheiro>>(
                Expression.MemberInit(Expression.New(typeof(Conselheiro)),
                    Expression.Bind(typeof(Entity).GetMethod("set_Id", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new Type[] { typeof(int) }, null), Expression.Property(conselheiro, typeof(Entity).GetMethod("get_Id", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new Type[] { }, null))),
                    Expression.Bind(typeof(Conselheiro).GetMethod("set_Cpf", new Type[] { typeof(string) }), Expression.Property(conselheiro, typeof(Conselheiro).GetMethod("get_Cpf", new Type[] { }))),
                    Expression.Bind(typeof(Conselheiro).GetMethod("set_DataNascimento", new Type[] { typeof(DateTime) }), Expression.Property(conselheiro, typeof(Conselheiro).GetMethod("get_DataNascimento", new Type[] { }))),
                    Expression.Bind(typeof(Conselheiro).GetMethod("set_Email", new Type[] { typeof(string) }), Expression.Property(conselheiro, typeof(Conselheiro).GetMethod("get_Email", new Type[] { }))),
                    Expression.Bind(typeof(Conselheiro).GetMethod("set_NomeCompleto", new Type[] { typeof(string) }), Expression.Property(conselheiro, typeof(Conselheiro).GetMethod("get_NomeCompleto", new Type[] { }))),
                    Expression.Bind(typeof(Conselheiro).GetMethod("set_Telefone", new Type[] { typeof(string) }), Expression.Property(conselheiro, typeof(Conselheiro).GetMethod("get_Telefone", new Type[] { }))),
                    Expression.Bind(typeof(Conselheiro).GetMethod("set_Usuario", new Type[] { typeof(string) }), Expression.Property(conselheiro, typeof(Conselheiro).GetMethod("get_Usuario", new Type[] { }))),
                    Expression.Bind(typeof(Conselheiro).GetMethod("set_Status", new Type[] { typeof(Status) }), Expression.Property(conselheiro, typeof(Conselheiro).GetMethod("get_Status", new Type[] { })))
                ),
                conselheiro
            );
        }
    }
}
