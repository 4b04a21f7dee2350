/*
 * Loads reviewer records that match a caller's predicate and, for each reviewer, attaches two sets
 * of application forms linked to that reviewer in the current reference year. Two raw SQL queries
 * differ only in the link table put into the {0} placeholder. Each walks from that link table
 * through ficha_inscricao, edital and referencia and keeps rows whose ref.ano equals
 * UserHelpper.ReferenceYear. The ids found are then loaded through FichaInscricaoRepository, so
 * each reviewer costs two id queries plus up to two form loads. SpecificFields supplies a
 * projection that is limited to Id and seven person fields.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq.Expressions;
using FENSATOR.Entities;
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.Entities;
using FrameworkWebApi.DataAccess.NH;
using FrameworkWebApi.Utilities;
using FENSATOR.Utilities;

namespace FENSATOR.DataAccess
{
    public class PareceristaRepository : EntityNHRepository<Parecerista>
    {

        public IList<Parecerista> GetPareceristas(Expression<Func<Parecerista, Boolean>> condicao)
        {
            var usuario = GetUserFromContext(null);
                        
            // The loop below changes these entities in place, so the same list is returned with
            // its form collections filled.
            var result = Get(condicao);
   
            foreach (var parecerista in result)
            {
                var idParecerista = parecerista.Id;

                // Only the link-table name is spliced in with string.Format; the reviewer id and
                // the year stay bound parameters. For reviewer 7 this returns every
                // id_ficha_inscricao linked to 7 whose form's edital points to a referencia of the
                // current year.
                var idsFichasAvaliacao = Session.CreateSQLQuery(string.Format(@"select i.id_ficha_inscricao from fensator.parecerista p  Inner join {0} i on i.id_parecerista = p.id 
                                 Inner Join Fensator.ficha_inscricao Fic on Fic.id = I.id_ficha_inscricao Inner Join Fensator.edital Edt on Edt.id = Fic.id_edital
                                 Inner Join Fensator.referencia Ref on Ref.id = Edt.id_referencia where p.id = :idParecerista  and ref.ano = :ano", "fensator.parecerista_inscricao"))
                    .SetInt32("idParecerista", idParecerista)
                    .SetInt32("ano", UserHelpper.ReferenceYear)
                    .List<int?>();
                
                // This is the same query run over parecerista_avaliacao_inscricao, and its ids
                // feed FichasInscricaoRespostaRecurso instead of FichasInscricaoAvaliacao.
                var idsFichasRespostaRecursoAvaliacao = Session.CreateSQLQuery(string.Format(@"select i.id_ficha_inscricao from fensator.parecerista p  Inner join {0} i on i.id_parecerista = p.id 
                                 Inner Join Fensator.ficha_inscricao Fic on Fic.id = I.id_ficha_inscricao Inner Join Fensator.edital Edt on Edt.id = Fic.id_edital
                                 Inner Join Fensator.referencia Ref on Ref.id = Edt.id_referencia where p.id = :idParecerista  and ref.ano = :ano", "fensator.parecerista_avaliacao_inscricao"))
                                .SetInt32("idParecerista", idParecerista)
                                .SetInt32("ano", UserHelpper.ReferenceYear)
                                .List<int?>();

                var repFichas = new FichaInscricaoRepository();
                // The forms are loaded only when the list is non-empty and its first id is not
                // null; otherwise the property keeps whatever value Get left on the entity.
                if (idsFichasAvaliacao != null && idsFichasAvaliacao.Count > 0 && idsFichasAvaliacao[0] != null)
                    parecerista.FichasInscricaoAvaliacao = repFichas.Get(x => idsFichasAvaliacao.Contains(x.Id));

                if (idsFichasRespostaRecursoAvaliacao != null && idsFichasRespostaRecursoAvaliacao.Count > 0 && idsFichasRespostaRecursoAvaliacao[0] != null)
                    parecerista.FichasInscricaoRespostaRecurso = repFichas.Get(x => idsFichasRespostaRecursoAvaliacao.Contains(x.Id));
            }
   
            return result;
        }

        /// <summary>
        /// Builds parecerista =&gt; new Parecerista { Id = parecerista.Id, Cpf = parecerista.Cpf,
        /// ... } from accessor methods looked up by name on Entity and PessoaAvaliador. If one of
        /// those properties is renamed, GetMethod returns null and Expression.Bind throws when this
        /// runs. Every property not bound here, including both form collections, stays at its
        /// default in the projected object.
        /// </summary>
        protected override Expression<Func<Parecerista, Parecerista>> SpecificFields()
        {

            var p = Expression.Parameter(typeof(Parecerista), "parecerista");
            
            return Expression.Lambda<Func<Parecerista, Parecerista>>(Expression.MemberInit(Expression.New(typeof(Parecerista)), new []{
                Expression.Bind(typeof(Entity).GetMethod("set_Id", new []{typeof(int)}), Expression.Property(p, typeof(Entity).GetMethod("get_Id", new Type[0]))),
                
                Expression.Bind(typeof(PessoaAvaliador).GetMethod("set_Cpf", new []{typeof(String)}), Expression.Property(p, typeof(PessoaAvaliador).GetMethod("get_Cpf", new Type[0]))),
                Expression.Bind(typeof(PessoaAvaliador).GetMethod("set_DataDeNascimento", new []{typeof(DateTime?)}), Expression.Property(p, typeof(PessoaAvaliador).GetMethod("get_DataDeNascimento", new Type[0]))),
                Expression.Bind(typeof(PessoaAvaliador).GetMethod("set_Email", new []{typeof(String)}), Expression.Property(p, typeof(PessoaAvaliador).GetMethod("get_Email", new Type[0]))),
                Expression.Bind(typeof(PessoaAvaliador).GetMethod("set_NomeCompleto", new []{typeof(String)}), Expression.Property(p, typeof(PessoaAvaliador).GetMethod("get_NomeCompleto", new Type[0]))),
                Expression.Bind(typeof(PessoaAvaliador).GetMethod("set_Telefone", new []{typeof(String)}), Expression.Property(p, typeof(PessoaAvaliador).GetMethod("get_Telefone", new Type[0]))),
                Expression.Bind(typeof(PessoaAvaliador).GetMethod("set_Usuario", new []{typeof(String)}), Expression.Property(p, typeof(PessoaAvaliador).GetMethod("get_Usuario", new Type[0]))),
                Expression.Bind(typeof(PessoaAvaliador).GetMethod("set_Status", new []{typeof(FrameworkWebApi.Entities.Status)}), Expression.Property(p, typeof(PessoaAvaliador).GetMethod("get_Status", new Type[0])))
            }), p);
        }
    }
}
