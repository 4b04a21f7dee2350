/*
 * Reads rows of Fensator.Alteracao, which are tied to application forms through the
 * Alteracao_ficha link table, and turns each raw SQL row into an AlteracaoModel by positional
 * casts. GetDocumentos selects rows by applicant and GetAlteracoesAprovacao by a single form.
 * GetFichasDisponiveisParaAlteracao lists the applicant's eligible forms, and GetAlteracoesFichas
 * bundles the applicant's rows with that list. GetTipos reads the type table. Every query runs on
 * the inherited Session, so the column order in each SELECT must stay in step with the objects[]
 * indexes that read it.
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
    public class AlteracaoRepository : EntityNHRepository<Alteracao>
    {
        /// <summary>
        /// Adds nothing to the base Get and only forwards the call.
        /// </summary>
        public override IList<Alteracao> Get()
        {
            return base.Get();
        }

        /// <summary>
        /// Every selected column comes from Alteracao, so Distinct collapses the duplicate rows
        /// that appear when one record is linked to several of the applicant's forms. Nome is
        /// always the literal 'doc'.
        /// </summary>
        public IEnumerable<AlteracaoModel> GetDocumentos(int IdProponente)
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
                                From Fensator.Alteracao Doc 
                                Inner Join Fensator.Alteracao_ficha Dcf 
	                                on Dcf.id_Alteracao = Doc.id
                                Inner Join Fensator.ficha_inscricao fic
	                                on fic.id = Dcf.id_alteracao_inscricao
                                Where Fic.id_proponente = :idProponente")
                .SetInt32("idProponente", IdProponente)
                .List<object[]>();

            // An empty result returns a fresh empty list.
            if (resultQuery != null && !(resultQuery.Count > 0))
                return new List<AlteracaoModel>();

            IList<AlteracaoModel> alteracoes = new List<AlteracaoModel>();

            foreach (var objects in resultQuery)
            {
                // Positions follow the SELECT order: id 0, literal 1, extensao 2, tamanho 3,
                // avaliado 4, aceito 5, motivo_recusa 6, data_de_criacao 7, titulo 8. Each cast is
                // an unbox. A database NULL in tamanho, avaliado, aceito or data_de_criacao
                // therefore throws, and a column that comes back as another numeric type throws
                // InvalidCastException.
                alteracoes.Add(new AlteracaoModel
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

            return alteracoes;
        }

        /// <summary>
        /// Returns every tipo_alteracao row, without a filter and in whatever order the database
        /// yields.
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
                tipoAlteracaoModels.Add( new TipoAlteracaoModel
                {
                    Id = (int)objects[0],
                    Descricao = (string)objects[1]
                });
            }

            return tipoAlteracaoModels;
        }

        public IList<Tuple<int, string>> GetFichasDisponiveisParaAlteracao(int idProponente)
        {
            // Keeps forms that belong to the applicant, have ficha_finalizada and aprovado both
            // equal to 1, and whose edital's referencia year equals UserHelpper.ReferenceYear. If
            // no rows match, the result is an empty list.
            var sqlQuery = Session.CreateSQLQuery(@"Select fic.id, fic.titulo from Fensator.ficha_inscricao fic Inner Join Fensator.edital Edt on Edt.id = Fic.id_edital
                                 Inner Join Fensator.referencia ref on ref.id = edt.id_referencia Where fic.ficha_finalizada = 1 and fic.aprovado = 1 
                                 and ref.ano = :ref and fic.id_proponente = :idProponente")
                .SetInt32("ref", UserHelpper.ReferenceYear)
                .SetInt32("idProponente", idProponente);

            var list = sqlQuery.List<object[]>();

            var listsID = new List<Tuple<int, string>>();

            foreach (var objects in list)
            {
                // Item1 is the form id and Item2 is its title.
                listsID.Add(new Tuple<int, string>((int)objects[0], (string)objects[1]));
            }

            return listsID;
        }

        /// <summary>
        /// The applicant's submissions across their applications, with the applications they can link.
        /// </summary>
        public AlteracaoFichaModel GetAlteracoesFichas(int idProponente)
        {
            // Runs GetDocumentos and then GetFichasDisponiveisParaAlteracao. The result holds the
            // applicant's rows from all years, because that query has no year filter, plus only
            // the current year's eligible forms. AutoMapper turns the first enumeration into an
            // IList.
            var alteracoesAprovacao = new AlteracaoFichaModel()
            {
                Alteracao = AutoMapper.Mapper.Map<IList<AlteracaoModel>>(GetDocumentos(idProponente)),
                FichasDisponiveis = GetFichasDisponiveisParaAlteracao(idProponente)
            };

            return alteracoesAprovacao;
        }

        /// <summary>
        /// Reads the same way as GetDocumentos but for one form id. Nome is the literal 'Arquivo',
        /// and the extra solicitacao column sits at index 7, which moves data_de_criacao to 8 and
        /// titulo to 9.
        /// </summary>
        public IEnumerable<AlteracaoModel> GetAlteracoesAprovacao(int idFicha)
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
                                From Fensator.Alteracao Doc 
                                Inner Join Fensator.Alteracao_ficha Dcf 
	                                on Dcf.id_Alteracao = Doc.id
                                Inner Join Fensator.ficha_inscricao fic 
	                                on fic.id = Dcf.id_alteracao_inscricao
                                Where fic.id = :idFicha")
                    .SetInt32("idFicha", idFicha)
                    .List<object[]>();

            if (resultQuery != null && !(resultQuery.Count > 0))
                return new List<AlteracaoModel>();

            IList<AlteracaoModel> alteracoes = new List<AlteracaoModel>();

            foreach (var objects in resultQuery)
            {
                // Unboxing casts by position, so a NULL in tamanho, avaliado, aceito or
                // data_de_criacao throws here.
                alteracoes.Add( new AlteracaoModel
                {
                    Id = (int)objects[0],
                    Nome = (string)objects[1],
                    Extensao = (string)objects[2],
                    Tamanho = (decimal)objects[3],
                    Avaliado = (bool)objects[4],
                    Aceito = (bool)objects[5 ],
                    MotivoRecusa = (string)objects[6],
                    Solicitacao = (string)objects[7],
                    DataDeCriacao = (DateTime)objects[8],
                    Titulo = (string)objects[9]
                });
            }

            return alteracoes;
        }
    }
}
