/*
 * Reads and unlinks catalogacao_producao_cultural records using native SQL on the repository's
 * NHibernate Session. Records are tied to fichas de inscrição only through the
 * catalogacao_producao_cultural_ficha link table, so every query joins through it, filtering
 * either by proponent or by one ficha. Query rows come back as object arrays and are read by
 * column position into CatalogacaoProducaoCulturalModel. GetCatalogacaoProducaoCulturalsFichas
 * combines the proponent listing with the fichas that proponent may still attach records to.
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
    public class CatalogacaoProducaoCulturalRepository : EntityNHRepository<CatalogacaoProducaoCultural>
    {
        public CatalogacaoProducaoCulturalRepository() {}

        public override IList<CatalogacaoProducaoCultural> Get()
        {
            return base.Get();
        }

        public IEnumerable<CatalogacaoProducaoCulturalModel> GetCatalogacaoProducaoCulturals(int IdProponente)
        {
            // Distinct collapses the duplicates that the link join produces. For example, a record
            // linked to fichas 10 and 11 of the same proponent yields two identical rows and is
            // returned once. The second column is the literal 'CatalogacaoProducaoCultural', so
            // every model gets that text as Nome.
            var result = Session.CreateSQLQuery(@"Select Distinct 
		                                Doc.id, 
		                                'CatalogacaoProducaoCultural' as descricao,
		                                Doc.extensao, 
		                                Doc.tamanho, 
                                        Doc.avaliado,
		                                Doc.aceito, 
		                                Doc.motivo_recusa,
                                        Doc.data_de_criacao,
                                        Doc.titulo
                                From Fensator.catalogacao_producao_cultural Doc 
                                Inner Join Fensator.catalogacao_producao_cultural_ficha Dcf 
	                                on Dcf.id_catalogacao_producao_cultural = Doc.id
                                Inner Join Fensator.ficha_inscricao fic
	                                on fic.id = Dcf.id_ficha_inscricao                                 
                                Where Fic.id_proponente = :idProponente")
                   .SetInt32("idProponente", IdProponente).List<object[]>();

            // An empty result set returns a new empty list straight away.
            if (result != null && !(result.Count > 0))
                return new List<CatalogacaoProducaoCulturalModel>();

            IList<CatalogacaoProducaoCulturalModel> retorno = new List<CatalogacaoProducaoCulturalModel>();


            // Fields are read by position, so the casts depend on the SELECT order above. They are
            // unboxing casts, so each column must arrive as exactly that CLR type. A NULL in id,
            // tamanho, avaliado, aceito or data_de_criacao cannot be cast to its value type.
            foreach (object[] objeto in result)
            {
                retorno.Add(new CatalogacaoProducaoCulturalModel
                {
                    Id = (int)objeto[0],
                    Nome = (string)objeto[1],
                    Extensao = (string)objeto[2],
                    Tamanho = (decimal)objeto[3],
                    Avaliado = (bool)objeto[4],
                    Aceito = (bool)objeto[5],
                    MotivoRecusa = (string)objeto[6],
                    DataDeCriacao = (DateTime)objeto[7],
                    Titulo = (string)objeto[8],
                });
                
            }

            return retorno;

        }

        /// <summary>
        /// Lists (id, titulo) for this proponent's fichas with ficha_finalizada = 1 and aprovado =
        /// 1 whose edital belongs to the referencia year in UserHelpper.ReferenceYear. A ficha with
        /// aprovado = 0, or one from another year, is left out.
        /// </summary>
        public IList<Tuple<int, string>> GetFichasDisponiveisParaCatalogacaoProducaoCultural(int idProponente)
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
        /// Deletes every link row for record id from catalogacao_producao_cultural_ficha and leaves
        /// the record itself in its own table. The statement runs through List(), and its result is
        /// discarded.
        /// </summary>
        public void ExcluirAssociativa(int id)
        {
            Session.CreateSQLQuery(@"Delete from fensator.catalogacao_producao_cultural_ficha
                                Where id_catalogacao_producao_cultural = :id")
                    .SetInt32("id", id).List();
        }

        /// <summary>
        /// Builds the result from two separate queries: the records already linked to any of the
        /// proponent's fichas, and the fichas still eligible under
        /// GetFichasDisponiveisParaCatalogacaoProducaoCultural. The listing passes through the
        /// static AutoMapper Mapper to become the IList the model holds.
        /// </summary>
        public CatalogacaoProducaoCulturalFichaModel GetCatalogacaoProducaoCulturalsFichas(int idProponente)
        {
            var retorno = new CatalogacaoProducaoCulturalFichaModel
            {
                CatalogacaoProducaoCultural = Mapper.Map<IList<CatalogacaoProducaoCulturalModel>>(GetCatalogacaoProducaoCulturals(idProponente)),
                FichasDisponiveis = GetFichasDisponiveisParaCatalogacaoProducaoCultural(idProponente)
            };

            return retorno;
        }

        /// <summary>
        /// Uses the same nine-column projection as GetCatalogacaoProducaoCulturals, but only for
        /// records linked to ficha idFicha. The alias tipo on the literal column has no effect,
        /// since rows are read by position.
        /// </summary>
        public IEnumerable<CatalogacaoProducaoCulturalModel> GetCatalogacaoProducaoCulturalsAprovacao(int idFicha)
        {
            var result = Session.CreateSQLQuery(@"Select Distinct 
		                                Doc.id, 
		                                'CatalogacaoProducaoCultural' as tipo,
		                                Doc.extensao, 
		                                Doc.tamanho, 		                                
		                                Doc.avaliado, 
		                                Doc.aceito, 
		                                Doc.motivo_recusa,
                                        Doc.data_de_criacao,
                                        Doc.titulo
                                From Fensator.catalogacao_producao_cultural Doc 
                                Inner Join Fensator.catalogacao_producao_cultural_ficha Dcf 
	                                on Dcf.id_catalogacao_producao_cultural = Doc.id
                                Inner Join Fensator.ficha_inscricao fic 
	                                on fic.id = Dcf.id_ficha_inscricao
                                Where fic.id = :id")
                   .SetInt32("id", idFicha).List<object[]>();

            if (result != null && !(result.Count > 0))
                return new List<CatalogacaoProducaoCulturalModel>();

            IList<CatalogacaoProducaoCulturalModel> retorno = new List<CatalogacaoProducaoCulturalModel>();


            foreach (object[] objeto in result)
            {
                retorno.Add(new CatalogacaoProducaoCulturalModel
                {
                    Id = (int)objeto[0],
                    Nome = (string)objeto[1],
                    Extensao = (string)objeto[2],
                    Tamanho = (decimal)objeto[3],
                    Avaliado = (bool)objeto[4],
                    Aceito = (bool)objeto[5],
                    MotivoRecusa = (string)objeto[6],
                    DataDeCriacao = (DateTime)objeto[7],
                    Titulo = (string)objeto[8],
                });

            }

            return retorno;
        }
    }
}
