/*
 * Reads rows of Fensator.prestacao_contas, which are linked to application forms through
 * prestacao_contas_ficha, and builds PrestacaoContasModel objects from the raw rows by index.
 * GetDocumentos fetches rows per applicant and GetAlteracoesAprovacao per form.
 * GetAlteracoesFichas combines the applicant's rows with the current year's approved, finalised
 * forms. GetTipos reads tipo_alteracao, and ExcluirAssociativa clears a record's link rows. Every
 * statement runs as raw SQL on the inherited Session, so any change to a SELECT's column order
 * must be mirrored in the objects[] indexes.
 */
using FENSATOR.Entities.PosAprovacao;
using FENSATOR.Models;
using FENSATOR.Models.PosAprovacao;
using FENSATOR.Utilities;
using FrameworkWebApi.DataAccess.NH;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace FENSATOR.DataAccess.PosAprovacao
{
    public class PrestacaoContasRepository : EntityNHRepository<PrestacaoContas>
    {

        /// <summary>
        /// Only forwards to the base Get.
        /// </summary>
        public override IList<PrestacaoContas> Get()
        {
            return base.Get();
        }

        /// <summary>
        /// Because every selected column belongs to prestacao_contas, Distinct collapses the rows
        /// that repeat when one record is linked to several forms of this applicant. Nome is always
        /// 'doc'.
        /// </summary>
        public IEnumerable<PrestacaoContasModel> GetDocumentos(int IdProponente)
        {
            var resultQuery = Session.CreateSQLQuery(
                    @"Select Distinct 
		                                Doc.id, 
		                                'doc' as descricao,
		                                Doc.extensao, 
		                                Doc.tamanho, 
                                        Doc.avaliado,
		                                Doc.aceito, 
		                                Doc.motivo_recusa,
                                        Doc.data_de_criacao,
                                        Doc.titulo
                                From Fensator.prestacao_contas Doc 
                                Inner Join Fensator.prestacao_contas_ficha Dcf 
	                                on Dcf.id_prestacao_contas = Doc.id
                                Inner Join Fensator.ficha_inscricao fic
	                                on fic.id = Dcf.id_prestacao_contas_inscricao
                                Where Fic.id_proponente = :idProponente")
                .SetInt32("idProponente",IdProponente)
                .List<object[]>();

            // An empty query result returns a new empty list.
            if (resultQuery != null && !(resultQuery.Count > 0))
                return new List<PrestacaoContasModel>();

            IList<PrestacaoContasModel> prestacaoContasModelsLista = new List<PrestacaoContasModel>();

            foreach (var objects in resultQuery)
            {
                // Column positions: 0 id, 1 literal, 2 extensao, 3 tamanho, 4 avaliado, 5 aceito,
                // 6 motivo_recusa, 7 data_de_criacao, 8 titulo. The unboxing casts throw on a NULL
                // in a value-typed column or on a tamanho that is not decimal.
                prestacaoContasModelsLista.Add(new PrestacaoContasModel
                {
                    Id = (int)objects[0],
                    Nome = (string)objects[1],
                    Extensao = (string)objects[2],
                    Tamanho = (decimal)objects[3],
                    Avaliado = (bool)objects[4],
                    Aceito = (bool)objects[5],
                    MotivoRecusa = (string)objects[6],
                    DataDeCriacao = (DateTime)objects[7],
                    Titulo = (string)objects[8]
                });
            }

            return prestacaoContasModelsLista;
        }

        /// <summary>
        /// Returns all tipo_alteracao rows, the same data that the other repositories' GetTipos
        /// return, unfiltered and unordered.
        /// </summary>
        public IEnumerable<TipoAlteracaoModel> GetTipos()
        {
            var resultQuery = Session.CreateSQLQuery(
                    @"Select id, descricao
                                From Fensator.tipo_alteracao")
                .List<object[]>();

            if (resultQuery != null && !(resultQuery.Count > 0))
                return new List<TipoAlteracaoModel>();

            IList<TipoAlteracaoModel> tipoAlteracaoModels = new List<TipoAlteracaoModel>();

            foreach (var objects in resultQuery)
            {
                tipoAlteracaoModels.Add(new TipoAlteracaoModel
                {
                    Id = (int)objects[0],
                    Descricao = (string)objects[1]
                });
            }

            return tipoAlteracaoModels;
        }

        public IList<Tuple<int, string>> GetFichasDisponiveisParaAlteracao(int idProponente)
        {
            // Forms qualify when they belong to the applicant, are finalised and approved (both
            // flags = 1), and their edital's referencia year equals UserHelpper.ReferenceYear.
            var sqlQuery = Session.CreateSQLQuery(@"Select fic.id, fic.titulo from Fensator.ficha_inscricao fic Inner Join Fensator.edital Edt on Edt.id = Fic.id_edital
                                 Inner Join Fensator.referencia ref on ref.id = edt.id_referencia Where fic.ficha_finalizada = 1 and fic.aprovado = 1 
                                 and ref.ano = :ref and fic.id_proponente = :idProponente")
                .SetInt32("ref", UserHelpper.ReferenceYear)
                .SetInt32("idProponente", idProponente);

            var list = sqlQuery.List<object[]>();

            var listsID = new List<Tuple<int, string>>();

            foreach (var objects in list)
            {
                // Each tuple is the form id and then its title.
                listsID.Add(new Tuple<int, string>((int)objects[0], (string)objects[1]));
            }

            return listsID;
        }

        /// <summary>
        /// The applicant's submissions across their applications, with the applications they can link.
        /// </summary>
        public PrestacaoContasFichaModel GetAlteracoesFichas(int idProponente)
        {
            // The records come from every year, because GetDocumentos has no year filter, while
            // FichasDisponiveis holds only current-year forms. AutoMapper converts the records
            // into an IList.
            var prestacaoContasFicha = new PrestacaoContasFichaModel()
            {
                PrestacaoContas = AutoMapper.Mapper.Map<IList<PrestacaoContasModel>>(GetDocumentos(idProponente)),
                FichasDisponiveis = GetFichasDisponiveisParaAlteracao(idProponente)
            };

            return prestacaoContasFicha;
        }

        /// <summary>
        /// Removes every prestacao_contas_ficha row for this record id through List(), leaving the
        /// prestacao_contas row itself untouched. An id with no links removes nothing.
        /// </summary>
        public void ExcluirAssociativa(int id)
        {
            Session.CreateSQLQuery(@"Delete from fensator.prestacao_contas_ficha
                                Where id_prestacao_contas = :id")
                .SetInt32("id", id).List();
        }

        /// <summary>
        /// Works like GetDocumentos but for a single form. Nome is 'Arquivo', and solicitacao at
        /// index 7 shifts data_de_criacao to 8 and titulo to 9.
        /// </summary>
        public IEnumerable<PrestacaoContasModel> GetAlteracoesAprovacao(int idFicha)
        {
            var resultQuery = Session.CreateSQLQuery(
                    @"Select Distinct
		                                Doc.id, 
		                                'Arquivo' as tipo,
		                                Doc.extensao, 
		                                Doc.tamanho, 		                                
		                                Doc.avaliado, 
		                                Doc.aceito, 
		                                Doc.motivo_recusa,
                                        Doc.solicitacao,
                                        Doc.data_de_criacao,
                                        Doc.titulo
                                From Fensator.prestacao_contas Doc 
                                Inner Join Fensator.prestacao_contas_ficha Dcf 
	                                on Dcf.id_prestacao_contas = Doc.id
                                Inner Join Fensator.ficha_inscricao fic
	                                on fic.id = Dcf.id_prestacao_contas_inscricao
                                Where fic.id = :idFicha")
                .SetInt32("idFicha", idFicha)
                .List<object[]>();

            if (resultQuery != null && !(resultQuery.Count > 0))
                return new List<PrestacaoContasModel>();

            IList<PrestacaoContasModel> prestacaoContasModels = new List<PrestacaoContasModel>();

            foreach (var objects in resultQuery)
            {
                // Unboxing casts by position, so a NULL in tamanho, avaliado, aceito or
                // data_de_criacao throws.
                prestacaoContasModels.Add(new PrestacaoContasModel
                {
                    Id = (int)objects[0],
                    Nome = (string)objects[1],
                    Extensao = (string)objects[2],
                    Tamanho = (decimal)objects[3],
                    Avaliado = (bool)objects[4],
                    Aceito = (bool)objects[5],
                    MotivoRecusa = (string)objects[6],
                    Solicitacao = (string)objects[7],
                    DataDeCriacao = (DateTime)objects[8],
                    Titulo = (string)objects[9]
                });
            }

            return prestacaoContasModels;
        }
    }
}
