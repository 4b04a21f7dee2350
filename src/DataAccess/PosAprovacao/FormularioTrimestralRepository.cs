/*
 * Reads rows of Fensator.formulario_trimestral, which are linked to application forms through
 * formulario_trimestral_ficha, and maps each raw row into a FormularioTrimestralModel by index.
 * GetDocumentos selects rows per applicant and GetAlteracoesAprovacao per form.
 * GetAlteracoesFichas pairs the applicant's rows with the current year's approved, finalised forms
 * from GetFichasDisponiveisParaAlteracao. GetTipos reads tipo_alteracao, and ExcluirAssociativa
 * removes link rows for one record. All SQL runs on the inherited Session, so SELECT column order
 * and objects[] indexes must change together.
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
    public class FormularioTrimestralRepository : EntityNHRepository<FormularioTrimestral>
    {
        /// <summary>
        /// Forwards to the base Get without change.
        /// </summary>
        public override IList<FormularioTrimestral> Get()
        {
            return base.Get();
        }

        /// <summary>
        /// All output columns come from formulario_trimestral, so Distinct merges the repeats
        /// caused by one record being linked to several forms of the same applicant. The Nome
        /// column is always the literal 'doc'.
        /// </summary>
        public IEnumerable<FormularioTrimestralModel> GetDocumentos(int IdProponente)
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
                                From Fensator.formulario_trimestral Doc 
                                Inner Join Fensator.formulario_trimestral_ficha Dcf 
	                                on Dcf.id_formulario_trimestral = Doc.id
                                Inner Join Fensator.ficha_inscricao fic
	                                on fic.id = Dcf.id_formulario_trimestral_inscricao
                                Where Fic.id_proponente = :idProponente")
                .SetInt32("idProponente", IdProponente)
                .List<object[]>();

            // No rows gives a new empty list.
            if (resultQuery != null && !(resultQuery.Count > 0))
                return new List<FormularioTrimestralModel>();

            IList<FormularioTrimestralModel> formulario = new List<FormularioTrimestralModel>();

            foreach (var objects in resultQuery)
            {
                // Indexes match the SELECT: 0 id, 1 literal, 2 extensao, 3 tamanho, 4 avaliado, 5
                // aceito, 6 motivo_recusa, 7 data_de_criacao, 8 titulo. The casts unbox, so a NULL
                // in any value-typed column throws, and tamanho must come back as decimal.
                formulario.Add(new FormularioTrimestralModel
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

            return formulario;
        }

        /// <summary>
        /// Reads tipo_alteracao, the same table that the other repositories' GetTipos use, with no
        /// filter or ordering.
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
            // The filter is: applicant matches, ficha_finalizada = 1, aprovado = 1, and the
            // edital's referencia year equals UserHelpper.ReferenceYear.
            var sqlQuery = Session.CreateSQLQuery(@"Select fic.id, fic.titulo from Fensator.ficha_inscricao fic Inner Join Fensator.edital Edt on Edt.id = Fic.id_edital
                                 Inner Join Fensator.referencia ref on ref.id = edt.id_referencia Where fic.ficha_finalizada = 1 and fic.aprovado = 1 
                                 and ref.ano = :ref and fic.id_proponente = :idProponente")
                .SetInt32("ref", UserHelpper.ReferenceYear)
                .SetInt32("idProponente", idProponente);

            var list = sqlQuery.List<object[]>();

            var listsID = new List<Tuple<int, string>>();

            foreach (var objects in list)
            {
                // Each tuple is the form id followed by its title.
                listsID.Add(new Tuple<int, string>((int)objects[0], (string)objects[1]));
            }

            return listsID;
        }

        /// <summary>
        /// The applicant's submissions across their applications, with the applications they can link.
        /// </summary>
        public FormularioTrimestralFichaModel GetAlteracoesFichas(int idProponente)
        {
            // GetDocumentos has no year filter but the form list does. The model can therefore
            // hold records from earlier years next to only this year's eligible forms.
            var formularioTrimestralAprovacao = new FormularioTrimestralFichaModel()
            {
                FormularioTrimestral = AutoMapper.Mapper.Map<IList<FormularioTrimestralModel>>(GetDocumentos(idProponente)),
                FichasDisponiveis = GetFichasDisponiveisParaAlteracao(idProponente)
            };

            return formularioTrimestralAprovacao;
        }

        /// <summary>
        /// Deletes every formulario_trimestral_ficha row whose id_formulario_trimestral equals id.
        /// This detaches the record from all its forms but leaves the formulario_trimestral row
        /// itself in place. The statement is executed through List(), and an id with no links
        /// deletes nothing.
        /// </summary>
        public void ExcluirAssociativa(int id)
        {
            Session.CreateSQLQuery(@"Delete from fensator.formulario_trimestral_ficha
                                Where id_formulario_trimestral = :id")
                .SetInt32("id", id).List();
        }

        /// <summary>
        /// Works like GetDocumentos but for one form. Nome is 'Arquivo', and solicitacao at index 7
        /// pushes data_de_criacao to 8 and titulo to 9.
        /// </summary>
        public IEnumerable<FormularioTrimestralModel> GetAlteracoesAprovacao(int idFicha)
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
                                From Fensator.formulario_trimestral Doc 
                                Inner Join Fensator.formulario_trimestral_ficha Dcf 
	                                on Dcf.id_formulario_trimestral = Doc.id
                                Inner Join Fensator.ficha_inscricao fic
	                                on fic.id = Dcf.id_formulario_trimestral_inscricao
                                Where fic.id = :idFicha")
                .SetInt32("idFicha", idFicha)
                .List<object[]>();

            if (resultQuery != null && !(resultQuery.Count > 0))
                return new List<FormularioTrimestralModel>();

            IList<FormularioTrimestralModel> formulario = new List<FormularioTrimestralModel>();

            foreach (var objects in resultQuery)
            {
                // Positional unboxing casts, so a NULL in tamanho, avaliado, aceito or
                // data_de_criacao throws.
                formulario.Add(new FormularioTrimestralModel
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

            return formulario;
        }
    }
}
