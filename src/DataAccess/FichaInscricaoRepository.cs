/*
 * Reads inscription records (ficha_inscricao) through raw SQL on the NHibernate session and turns
 * each returned row into a listing or approval model. Every query keeps only fichas that are
 * finalized and approved and whose edital belongs to the year from UserHelpper.ReferenceYear, so
 * results follow that year. One query lists one proponent's fichas by id and title. Six others
 * each join a ficha to one kind of attached item and count, per ficha, how many items exist and
 * how many were evaluated, accepted and rejected. SpecificFields overrides the base repository's
 * projection with a chosen subset of FichaInscricao fields.
 */
using FENSATOR.Entities;
using FENSATOR.Entities.Inscricao;
using FENSATOR.Models.Inscricao;
using FENSATOR.Utilities;
using FrameworkWebApi.DataAccess.NH;
using FrameworkWebApi.Models;
using FrameworkWebApi.Utilities;
using NHibernate;
using NHibernate.Criterion;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;

namespace FENSATOR.DataAccess
{
    /// <summary>
    /// Inherits generic persistence for FichaInscricao from EntityNHRepository and adds
    /// year-filtered SQL reads. The SQL methods share no state beyond the Session and the reference
    /// year, so they can be called in any order.
    /// </summary>
    public class FichaInscricaoRepository : EntityNHRepository<FichaInscricao>
    {
        public int UserHellper { get; private set; }

        /// <summary>
        /// Returns id and title for the given proponent's finalized and approved fichas in the
        /// reference year. The result is never null: with no rows it is an empty list.
        /// </summary>
        public IList<FichaParaListagemModel> GetDisponiveisParaEnvioDocumentacao(int idProponente)
        {
            // Edital and Referencia are inner-joined only to filter by Ref.ano. A ficha whose
            // edital has no matching referencia row is therefore dropped rather than returned.
            // Both values are bound as parameters, not concatenated into the SQL.
            IList<object[]> result = Session.CreateSQLQuery(
                "Select fic.id, fic.titulo From Fensator.ficha_inscricao fic " +
                "Inner Join Fensator.Edital Edt on Edt.id = Fic.id_edital " +
                "Inner Join Fensator.Referencia Ref on Ref.id = Edt.id_referencia " +
                "Where Fic.ficha_finalizada = 1 and fic.aprovado = 1 and Ref.ano = :ano and fic.id_proponente = :proponente")
                .SetInt32("ano", UserHelpper.ReferenceYear)
                .SetInt32("proponente", idProponente)
                .List<object[]>();

            // The null check and the empty-list fallback below give callers a non-null list in
            // every case, so they never need to test for null.
            if (result != null && result.Count > 0)
            {
                var fichas = new List<FichaParaListagemModel>();
                foreach (var item in result)
                {
                    // Columns are read by position, so item[0] and item[1] must stay aligned with
                    // the SELECT order. The casts unbox directly: id must come back as Int32 and
                    // titulo as a string, or the cast throws InvalidCastException.
                    fichas.Add(new FichaParaListagemModel
                    {
                        Codigo = (int)item[0],
                        Titulo = (string)item[1]
                    });
                }
                return fichas;
            }
            return new List<FichaParaListagemModel>();
        }

        /// <summary>
        /// Summarizes documentation review progress for every proponent's finalized, approved
        /// fichas in the reference year, one row per ficha. Pending items are Documentos minus
        /// Avaliados. Example: a ficha with 5 linked documents, 3 evaluated, of which 2 are
        /// accepted, yields Documentos 5, Avaliados 3, Aprovados 2, Reprovados 1, leaving 2
        /// pending.
        /// </summary>
        public IList<FichaParaAprovacaoDocumentosModel> GetDisponiveisParaAnaliseDocumentacao()
        {
            // Because documentacao_ficha and documentacao are inner-joined, a ficha with no linked
            // documents produces no row, and count(1) is at least 1 for any returned ficha. The
            // CASE expressions return 0 rather than NULL for non-matching rows, so the sums are 0,
            // not NULL, when nothing has been evaluated. Edital is joined a second time as ed on
            // the same key to supply descricao, which is also in the GROUP BY.
            IList<object[]> result = Session.CreateSQLQuery(
                @"Select	ed.descricao as edital,
		                    fic.id, 
		                    fic.titulo, 
		                    count(1) as documentos,
		                    sum(case when doc.avaliado = 1 then 1 else 0 end) as avaliados,
		                    sum(case when doc.avaliado = 1 and doc.aceito = 1 then 1 else 0 end) as aprovados,
		                    sum(case when doc.avaliado = 1 and doc.aceito = 0 then 1 else 0 end) as reprovados,
                            fic.id_edital,
                            fic.id_modalidade
                    From Fensator.ficha_inscricao fic 
                    Inner Join Fensator.Edital Edt 
	                    on Edt.id = Fic.id_edital
                    Inner Join Fensator.Referencia Ref 
	                    on Ref.id = Edt.id_referencia
                    Inner Join Fensator.documentacao_ficha docf 
	                    on docf.id_ficha_inscricao = fic.id
                    Inner Join Fensator.documentacao doc
	                    on doc.id = docf.id_documentacao
                    Inner join Fensator.edital ed
	                    on fic.id_edital = ed.id
                    Where	Fic.ficha_finalizada = 1 
		                    and fic.aprovado = 1 
		                    and Ref.ano = :ano
                    group by	ed.descricao, 
			                    fic.id, 
			                    fic.titulo, 
                                fic.id_edital,
                                fic.id_modalidade")
                .SetInt32("ano", UserHelpper.ReferenceYear)
                .List<object[]>();

            if (result != null && result.Count > 0)
            {
                var fichas = new List<FichaParaAprovacaoDocumentosModel>();
                foreach (var item in result)
                {
                    // Positions 0 to 8 mirror the SELECT list. The aggregate columns must come
                    // back from the database as Int32 for the (int) unboxing casts to succeed.
                    fichas.Add(new FichaParaAprovacaoDocumentosModel
                    {
                        Edital = (string)item[0],
                        Codigo = (int)item[1],
                        Titulo = (string)item[2],
                        Documentos = (int)item[3],
                        Avaliados = (int)item[4],
                        Aprovados = (int)item[5],
                        Reprovados = (int)item[6],
                        CodigoEdital = (int) item[7],
                        CodigoModalidade = (int) item[8]
                    });
                }
                return fichas;
            }
            return new List<FichaParaAprovacaoDocumentosModel>();
        }

        /// <summary>
        /// Applies the same counting as the documentation summary to logos linked through
        /// logo_ficha. Each row gives, per ficha, the number of linked logos and how many were
        /// evaluated, accepted and rejected.
        /// </summary>
        public IList<FichaParaAprovacaoLogosModel> GetDisponiveisParaAnaliseLogo()
        {
            // Only the join tables differ from the documentation query:
            // logo_ficha.id_ficha_inscricao links to the ficha and id_logo links to the logo.
            // Filters, grouping and column order are identical, so the same positional mapping
            // applies.
            IList<object[]> result = Session.CreateSQLQuery(
                @"Select	ed.descricao as edital,
		                    fic.id, 
		                    fic.titulo, 
		                    count(1) as documentos,
		                    sum(case when doc.avaliado = 1 then 1 else 0 end) as avaliados,
		                    sum(case when doc.avaliado = 1 and doc.aceito = 1 then 1 else 0 end) as aprovados,
		                    sum(case when doc.avaliado = 1 and doc.aceito = 0 then 1 else 0 end) as reprovados,
                            fic.id_edital,
                            fic.id_modalidade
                    From Fensator.ficha_inscricao fic 
                    Inner Join Fensator.Edital Edt 
	                    on Edt.id = Fic.id_edital
                    Inner Join Fensator.Referencia Ref 
	                    on Ref.id = Edt.id_referencia
                    Inner Join Fensator.logo_ficha docf 
	                    on docf.id_ficha_inscricao = fic.id
                    Inner Join Fensator.logo doc
	                    on doc.id = docf.id_logo
                    Inner join Fensator.edital ed
	                    on fic.id_edital = ed.id
                    Where	Fic.ficha_finalizada = 1 
		                    and fic.aprovado = 1 
		                    and Ref.ano = :ano
                    group by	ed.descricao, 
			                    fic.id, 
			                    fic.titulo, 
                                fic.id_edital,
                                fic.id_modalidade")
                .SetInt32("ano", UserHelpper.ReferenceYear)
                .List<object[]>();

            if (result != null && result.Count > 0)
            {
                var fichas = new List<FichaParaAprovacaoLogosModel>();
                foreach (var item in result)
                {
                    fichas.Add(new FichaParaAprovacaoLogosModel
                    {
                        Edital = (string)item[0],
                        Codigo = (int)item[1],
                        Titulo = (string)item[2],
                        Documentos = (int)item[3],
                        Avaliados = (int)item[4],
                        Aprovados = (int)item[5],
                        Reprovados = (int)item[6],
                        CodigoEdital = (int)item[7],
                        CodigoModalidade = (int)item[8]
                    });
                }
                return fichas;
            }
            return new List<FichaParaAprovacaoLogosModel>();
        }

        /// <summary>
        /// Counts cultural production catalog entries per ficha with the same evaluated, accepted
        /// and rejected breakdown. It reuses FichaParaAprovacaoLogosModel as its result type, so
        /// changing that model affects both this method and the logo summary.
        /// </summary>
        public IList<FichaParaAprovacaoLogosModel> GetDisponiveisParaAnaliseCatalogacao()
        {
            // catalogacao_producao_cultural_ficha links fichas to catalog entries through
            // id_catalogacao_producao_cultural. Everything else matches the other summary queries.
            IList<object[]> result = Session.CreateSQLQuery(
                @"Select	ed.descricao as edital,
		                    fic.id, 
		                    fic.titulo, 
		                    count(1) as documentos,
		                    sum(case when doc.avaliado = 1 then 1 else 0 end) as avaliados,
		                    sum(case when doc.avaliado = 1 and doc.aceito = 1 then 1 else 0 end) as aprovados,
		                    sum(case when doc.avaliado = 1 and doc.aceito = 0 then 1 else 0 end) as reprovados,
                            fic.id_edital,
                            fic.id_modalidade
                    From Fensator.ficha_inscricao fic 
                    Inner Join Fensator.Edital Edt 
	                    on Edt.id = Fic.id_edital
                    Inner Join Fensator.Referencia Ref 
	                    on Ref.id = Edt.id_referencia
                    Inner Join Fensator.catalogacao_producao_cultural_ficha docf 
	                    on docf.id_ficha_inscricao = fic.id
                    Inner Join Fensator.catalogacao_producao_cultural doc
	                    on doc.id = docf.id_catalogacao_producao_cultural
                    Inner join Fensator.edital ed
	                    on fic.id_edital = ed.id
                    Where	Fic.ficha_finalizada = 1 
		                    and fic.aprovado = 1 
		                    and Ref.ano = :ano
                    group by	ed.descricao, 
			                    fic.id, 
			                    fic.titulo, 
                                fic.id_edital,
                                fic.id_modalidade")
                .SetInt32("ano", UserHelpper.ReferenceYear)
                .List<object[]>();

            if (result != null && result.Count > 0)
            {
                var fichas = new List<FichaParaAprovacaoLogosModel>();
                foreach (var item in result)
                {
                    fichas.Add(new FichaParaAprovacaoLogosModel
                    {
                        Edital = (string)item[0],
                        Codigo = (int)item[1],
                        Titulo = (string)item[2],
                        Documentos = (int)item[3],
                        Avaliados = (int)item[4],
                        Aprovados = (int)item[5],
                        Reprovados = (int)item[6],
                        CodigoEdital = (int)item[7],
                        CodigoModalidade = (int)item[8]
                    });
                }
                return fichas;
            }
            return new List<FichaParaAprovacaoLogosModel>();
        }

        /// <summary>
        /// Summarizes alteration items per ficha with the same counts, returned as
        /// FichaParaAprovacaoAlteracaoModel.
        /// </summary>
        public IList<FichaParaAprovacaoAlteracaoModel> GetDisponiveisParaAnaliseAlteracao()
        {
            // In this query the ficha key in the link table is
            // alteracao_ficha.id_alteracao_inscricao, and the item key is id_alteracao.
            IList<object[]> result = Session.CreateSQLQuery(
                @"Select	ed.descricao as edital,
		                    fic.id, 
		                    fic.titulo, 
		                    count(1) as documentos,
		                    sum(case when doc.avaliado = 1 then 1 else 0 end) as avaliados,
		                    sum(case when doc.avaliado = 1 and doc.aceito = 1 then 1 else 0 end) as aprovados,
		                    sum(case when doc.avaliado = 1 and doc.aceito = 0 then 1 else 0 end) as reprovados,
                            fic.id_edital,
                            fic.id_modalidade
                    From Fensator.ficha_inscricao fic 
                    Inner Join Fensator.Edital Edt 
	                    on Edt.id = Fic.id_edital
                    Inner Join Fensator.Referencia Ref 
	                    on Ref.id = Edt.id_referencia
                    Inner Join Fensator.alteracao_ficha docf 
	                    on docf.id_alteracao_inscricao = fic.id
                    Inner Join Fensator.alteracao doc
	                    on doc.id = docf.id_alteracao
                    Inner join Fensator.edital ed
	                    on fic.id_edital = ed.id
                    Where	Fic.ficha_finalizada = 1 
		                    and fic.aprovado = 1 
		                    and Ref.ano = :ano
                    group by	ed.descricao, 
			                    fic.id, 
			                    fic.titulo, 
                                fic.id_edital,
                                fic.id_modalidade")
                .SetInt32("ano", UserHelpper.ReferenceYear)
                .List<object[]>();

            if (result != null && result.Count > 0)
            {
                var fichas = new List<FichaParaAprovacaoAlteracaoModel>();
                foreach (var item in result)
                {
                    fichas.Add(new FichaParaAprovacaoAlteracaoModel
                    {
                        Edital = (string)item[0],
                        Codigo = (int)item[1],
                        Titulo = (string)item[2],
                        Documentos = (int)item[3],
                        Avaliados = (int)item[4],
                        Aprovados = (int)item[5],
                        Reprovados = (int)item[6],
                        CodigoEdital = (int)item[7],
                        CodigoModalidade = (int)item[8]
                    });
                }
                return fichas;
            }
            return new List<FichaParaAprovacaoAlteracaoModel>();
        }

        /// <summary>
        /// Summarizes quarterly forms per ficha with the same evaluated, accepted and rejected
        /// counts.
        /// </summary>
        public IList<FichaParaAprovacaoFormularioTrimestralModel> GetDisponiveisParaAnaliseFormularioTrimestral()
        {
            // formulario_trimestral_ficha links fichas through id_formulario_trimestral_inscricao
            // and forms through id_formulario_trimestral.
            IList<object[]> result = Session.CreateSQLQuery(
                @"Select	ed.descricao as edital,
		                    fic.id, 
		                    fic.titulo, 
		                    count(1) as documentos,
		                    sum(case when doc.avaliado = 1 then 1 else 0 end) as avaliados,
		                    sum(case when doc.avaliado = 1 and doc.aceito = 1 then 1 else 0 end) as aprovados,
		                    sum(case when doc.avaliado = 1 and doc.aceito = 0 then 1 else 0 end) as reprovados,
                            fic.id_edital,
                            fic.id_modalidade
                    From Fensator.ficha_inscricao fic 
                    Inner Join Fensator.Edital Edt 
	                    on Edt.id = Fic.id_edital
                    Inner Join Fensator.Referencia Ref 
	                    on Ref.id = Edt.id_referencia
                    Inner Join Fensator.formulario_trimestral_ficha docf 
	                    on docf.id_formulario_trimestral_inscricao = fic.id
                    Inner Join Fensator.formulario_trimestral doc
	                    on doc.id = docf.id_formulario_trimestral
                    Inner join Fensator.edital ed
	                    on fic.id_edital = ed.id
                    Where	Fic.ficha_finalizada = 1 
		                    and fic.aprovado = 1 
		                    and Ref.ano = :ano
                    group by	ed.descricao, 
			                    fic.id, 
			                    fic.titulo, 
                                fic.id_edital,
                                fic.id_modalidade")
                .SetInt32("ano", UserHelpper.ReferenceYear)
                .List<object[]>();

            if (result != null && result.Count > 0)
            {
                var fichas = new List<FichaParaAprovacaoFormularioTrimestralModel>();
                foreach (var item in result)
                {
                    fichas.Add(new FichaParaAprovacaoFormularioTrimestralModel
                    {
                        Edital = (string)item[0],
                        Codigo = (int)item[1],
                        Titulo = (string)item[2],
                        Documentos = (int)item[3],
                        Avaliados = (int)item[4],
                        Aprovados = (int)item[5],
                        Reprovados = (int)item[6],
                        CodigoEdital = (int)item[7],
                        CodigoModalidade = (int)item[8]
                    });
                }
                return fichas;
            }
            return new List<FichaParaAprovacaoFormularioTrimestralModel>();
        }

        /// <summary>
        /// Summarizes accountability (prestacao_contas) items per ficha with the same counts,
        /// returned as FichaParaAprovacaoPrestacaoContasModel.
        /// </summary>
        public IList<FichaParaAprovacaoPrestacaoContasModel> GetDisponiveisParaAnalisePrestacaoContas()
        {
            // prestacao_contas_ficha links fichas through id_prestacao_contas_inscricao and items
            // through id_prestacao_contas.
            IList<object[]> result = Session.CreateSQLQuery(
                @"Select	ed.descricao as edital,
		                    fic.id, 
		                    fic.titulo, 
		                    count(1) as documentos,
		                    sum(case when doc.avaliado = 1 then 1 else 0 end) as avaliados,
		                    sum(case when doc.avaliado = 1 and doc.aceito = 1 then 1 else 0 end) as aprovados,
		                    sum(case when doc.avaliado = 1 and doc.aceito = 0 then 1 else 0 end) as reprovados,
                            fic.id_edital,
                            fic.id_modalidade
                    From Fensator.ficha_inscricao fic 
                    Inner Join Fensator.Edital Edt 
	                    on Edt.id = Fic.id_edital
                    Inner Join Fensator.Referencia Ref 
	                    on Ref.id = Edt.id_referencia
                    Inner Join Fensator.prestacao_contas_ficha docf 
	                    on docf.id_prestacao_contas_inscricao = fic.id
                    Inner Join Fensator.prestacao_contas doc
	                    on doc.id = docf.id_prestacao_contas
                    Inner join Fensator.edital ed
	                    on fic.id_edital = ed.id
                    Where	Fic.ficha_finalizada = 1 
		                    and fic.aprovado = 1 
		                    and Ref.ano = :ano
                    group by	ed.descricao, 
			                    fic.id, 
			                    fic.titulo, 
                                fic.id_edital,
                                fic.id_modalidade")
                .SetInt32("ano", UserHelpper.ReferenceYear)
                .List<object[]>();

            if (result != null && result.Count > 0)
            {
                var fichas = new List<FichaParaAprovacaoPrestacaoContasModel>();
                foreach (var item in result)
                {
                    fichas.Add(new FichaParaAprovacaoPrestacaoContasModel
                    {
                        Edital = (string)item[0],
                        Codigo = (int)item[1],
                        Titulo = (string)item[2],
                        Documentos = (int)item[3],
                        Avaliados = (int)item[4],
                        Aprovados = (int)item[5],
                        Reprovados = (int)item[6],
                        CodigoEdital = (int)item[7],
                        CodigoModalidade = (int)item[8]
                    });
                }
                return fichas;
            }
            return new List<FichaParaAprovacaoPrestacaoContasModel>();
        }

        /// <summary>
        /// Supplies the base repository with a projection expression that builds a new
        /// FichaInscricao from an existing one.
        /// </summary>
        protected override Expression<Func<FichaInscricao, FichaInscricao>> SpecificFields()
        {
            // Only the properties listed here are set on the projected object; any other property
            // keeps its default. The nested Proponente is rebuilt with only Id, Tipo, Nome and
            // Usuario. A property a caller needs from this projection must therefore be added to
            // this initializer.
            Expression<Func<FichaInscricao, FichaInscricao>> selectFields = ficha => new FichaInscricao
            {
                Id = ficha.Id,
                Edital = ficha.Edital,
                Modalidade = ficha.Modalidade,
                Modulo = ficha.Modulo,
                Habilitacao = ficha.Habilitacao,
                Habilitador = ficha.Habilitador,
                Avaliacao = ficha.Avaliacao,
                Proponente = new Proponente
                {
                    Id = ficha.Proponente.Id,
                    Tipo = ficha.Proponente.Tipo,
                    Nome = ficha.Proponente.Nome,
                    Usuario = ficha.Proponente.Usuario
                },
                Titulo = ficha.Titulo,
                FichaFinalizada = ficha.FichaFinalizada,
                DataFinalizacao = ficha.DataFinalizacao,
                Aprovado = ficha.Aprovado
            };

            return selectFields;
        }
    }
}
