/*
 * Reads documentacao records, and the fichas they can be attached to, using native SQL on the
 * NHibernate Session. A document reaches fichas only through the documentacao_ficha link table,
 * and its display name comes from tipo_documento via doc.id_tipo, so the queries join both. Rows
 * arrive as object arrays and are read by column position into DocumentacaoModel.
 * GetDocumentosFichas pairs a proponent's documents with the fichas still open to them.
 */
using FENSATOR.Utilities;
using FrameworkWebApi.DataAccess.NH;
using NHibernate;
using System.Collections.Generic;
using System.Linq;
using FENSATOR.Entities.PosAprovacao;
using FENSATOR.Models.PosAprovacao;
using AutoMapper;
using System;

namespace FENSATOR.DataAccess.PosAprovacao
{
    public class DocumentacaoRepository : EntityNHRepository<Documentacao>
    {
        public DocumentacaoRepository() { }

        public override IList<Documentacao> Get()
        {
            return base.Get();
        }

        /// <summary>
        /// Lists the documents linked to any ficha of the proponent. The inner join on
        /// tipo_documento drops any document whose id_tipo matches no type. Distinct merges the
        /// extra rows produced when one document is linked to, say, two of the proponent's fichas,
        /// so that document appears once.
        /// </summary>
        public IEnumerable<DocumentacaoModel> GetDocumentos(int IdProponente)
        {
            var result = Session.CreateSQLQuery(@"Select Distinct 
		                                Doc.id, 
		                                tip.descricao,
		                                Doc.extensao, 
		                                Doc.tamanho, 
                                        Doc.avaliado,
		                                Doc.aceito, 
		                                Doc.motivo_recusa
                                From Fensator.documentacao Doc 
                                Inner Join Fensator.documentacao_ficha Dcf 
	                                on Dcf.id_documentacao = Doc.id
                                Inner Join Fensator.ficha_inscricao fic
	                                on fic.id = Dcf.id_ficha_inscricao
                                Inner Join Fensator.tipo_documento Tip
	                                on tip.id = doc.id_tipo 
                                Where Fic.id_proponente = :idProponente")
                   .SetInt32("idProponente", IdProponente).List<object[]>();

            // An empty result returns a new empty list straight away.
            if (result != null && !(result.Count > 0))
                return new List<DocumentacaoModel>();
            
            IList<DocumentacaoModel> retorno = new List<DocumentacaoModel>();


            // Positions follow the SELECT: 0 id, 1 type description as Nome, 2 extensao, 3
            // tamanho, 4 avaliado, 5 aceito, 6 motivo_recusa. Each cast unboxes, so column types
            // must match exactly, and NULL cannot fill id, tamanho, avaliado or aceito.
            foreach(object[] objeto in result)
            {
                retorno.Add(new DocumentacaoModel {
                    Id = (int)objeto[0],
                    Nome = (string)objeto[1],
                    Extensao = (string)objeto[2],
                    Tamanho = (decimal)objeto[3],
                    Avaliado = (bool)objeto[4],
                    Aceito = (bool)objeto[5],
                    MotivoRecusa = (string)objeto[6]
                });
            }

            return retorno;

        }

        /// <summary>
        /// Returns (id, titulo) for the proponent's fichas with ficha_finalizada = 1 and aprovado =
        /// 1 whose edital belongs to the referencia year in UserHelpper.ReferenceYear. Fichas
        /// failing any of these conditions, such as an approved one from an earlier year, are
        /// excluded.
        /// </summary>
        public IList<Tuple<int, string>> GetFichasDisponiveisParaDocumentacao(int idProponente)
        {

            IList<object[]> dados = Session.CreateSQLQuery(@"Select fic.id, fic.titulo from Fensator.ficha_inscricao fic Inner Join Fensator.edital Edt on Edt.id = Fic.id_edital
                                 Inner Join Fensator.referencia ref on ref.id = edt.id_referencia Where fic.ficha_finalizada = 1 and fic.aprovado = 1 
                                 and ref.ano = :ref and fic.id_proponente = :idProponente").SetInt32("ref", UserHelpper.ReferenceYear).SetInt32("idProponente", idProponente).List<object[]>();

            List<Tuple<int, string>> list = new List<Tuple<int, string>>();

            foreach (object[] item in dados)
            {
                list.Add(new Tuple<int, string>((int)item[0], (string)item[1]));
            }

            return list;

        }

        /// <summary>
        /// Combines GetDocumentos, turned into an IList by the static AutoMapper Mapper, with
        /// GetFichasDisponiveisParaDocumentacao; each one runs its own query on Session.
        /// </summary>
        public DocumentacaoFichaModel GetDocumentosFichas(int idProponente)
        {
            var retorno = new DocumentacaoFichaModel {
                Documentacao = Mapper.Map<IList<DocumentacaoModel>>(GetDocumentos(idProponente)),
                FichasDisponiveis = GetFichasDisponiveisParaDocumentacao(idProponente)
            };

            return retorno;
        }

        /// <summary>
        /// Uses the same seven columns and read order as GetDocumentos, but limited to documents
        /// linked to ficha idFicha. The type description is aliased tipo, which positional reading
        /// ignores, so Nome still holds it.
        /// </summary>
        public IEnumerable<DocumentacaoModel> GetDocumentosAprovacao(int idFicha)
        {
            var result = Session.CreateSQLQuery(@"Select Distinct 
		                                Doc.id, 
		                                tipo.descricao as tipo,
		                                Doc.extensao, 
		                                Doc.tamanho, 		                                
		                                Doc.avaliado, 
		                                Doc.aceito, 
		                                Doc.motivo_recusa
                                From Fensator.documentacao Doc 
                                Inner Join Fensator.documentacao_ficha Dcf 
	                                on Dcf.id_documentacao = Doc.id
                                Inner Join Fensator.ficha_inscricao fic 
	                                on fic.id = Dcf.id_ficha_inscricao
                                Inner Join Fensator.tipo_documento tipo
	                                on tipo.id = doc.id_tipo Where fic.id = :id")
                   .SetInt32("id", idFicha).List<object[]>();

            if (result != null && !(result.Count > 0))
                return new List<DocumentacaoModel>();

            IList<DocumentacaoModel> retorno = new List<DocumentacaoModel>();


            foreach (object[] objeto in result)
            {
                retorno.Add(new DocumentacaoModel
                {
                    Id = (int)objeto[0],
                    Nome = (string)objeto[1],
                    Extensao = (string)objeto[2],
                    Tamanho = (decimal)objeto[3],
                    Avaliado = (bool)objeto[4],
                    Aceito = (bool)objeto[5],
                    MotivoRecusa = (string)objeto[6]
                });
            }

            return retorno;
        }
    }
}
