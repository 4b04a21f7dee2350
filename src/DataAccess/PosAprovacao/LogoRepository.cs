/*
 * Reads Logo records, and the fichas they can be linked to, using native SQL on the NHibernate
 * Session. Logos reach fichas only through the logo_ficha link table, so queries join through it,
 * filtering either by proponent or by a single ficha. Rows come back as object arrays and are read
 * by position into LogoModel, whose Nome is always the literal 'Logo' here. GetLogosFichas pairs a
 * proponent's logos with the fichas still open to them.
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
    public class LogoRepository : EntityNHRepository<Logo>
    {
        public LogoRepository() { }

        public override IList<Logo> Get()
        {
            return base.Get();
        }

        public IEnumerable<LogoModel> GetLogos(int IdProponente)
        {
            // The join yields one row per link, so Distinct is what keeps a logo linked to fichas
            // 3 and 4 of the same proponent from coming back twice.
            var result = Session.CreateSQLQuery(@"Select Distinct 
		                                Doc.id, 
		                                'Logo' as descricao,
		                                Doc.extensao, 
		                                Doc.tamanho, 
                                        Doc.avaliado,
		                                Doc.aceito, 
		                                Doc.motivo_recusa,
                                        Doc.data_de_criacao,
                                        Doc.titulo
                                From Fensator.Logo Doc 
                                Inner Join Fensator.logo_ficha Dcf 
	                                on Dcf.id_logo = Doc.id
                                Inner Join Fensator.ficha_inscricao fic
	                                on fic.id = Dcf.id_ficha_inscricao                                 
                                Where Fic.id_proponente = :idProponente")
                   .SetInt32("idProponente", IdProponente).List<object[]>();

            // An empty result returns a new empty list immediately.
            if (result != null && !(result.Count > 0))
                return new List<LogoModel>();

            IList<LogoModel> retorno = new List<LogoModel>();


            // There are nine positions, in SELECT order: id, the literal 'Logo', extensao,
            // tamanho, avaliado, aceito, motivo_recusa, data_de_criacao and titulo. The unboxing
            // casts need those exact CLR types and fail on NULL for the value-type columns.
            foreach (object[] objeto in result)
            {
                retorno.Add(new LogoModel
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
        /// Applies the same eligibility rule as the sibling repositories: the proponent's fichas
        /// with ficha_finalizada = 1 and aprovado = 1, under an edital whose referencia year equals
        /// UserHelpper.ReferenceYear. Results are returned as (id, titulo) tuples.
        /// </summary>
        public IList<Tuple<int, string>> GetFichasDisponiveisParaLogo(int idProponente)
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
        /// Pairs GetLogos, turned into an IList by the static AutoMapper Mapper, with
        /// GetFichasDisponiveisParaLogo; these are two independent queries on Session.
        /// </summary>
        public LogoFichaModel GetLogosFichas(int idProponente)
        {
            var retorno = new LogoFichaModel {
                Logo = Mapper.Map<IList<LogoModel>>(GetLogos(idProponente)),
                FichasDisponiveis = GetFichasDisponiveisParaLogo(idProponente)
            };

            return retorno;
        }

        /// <summary>
        /// Returns the logos linked to one ficha, idFicha, with the same nine columns in the same
        /// order as GetLogos, so the same positional reading and cast rules apply.
        /// </summary>
        public IEnumerable<LogoModel> GetLogosAprovacao(int idFicha)
        {
            var result = Session.CreateSQLQuery(@"Select Distinct 
		                                Doc.id, 
		                                'Logo' as tipo,
		                                Doc.extensao, 
		                                Doc.tamanho, 		                                
		                                Doc.avaliado, 
		                                Doc.aceito, 
		                                Doc.motivo_recusa,
                                        Doc.data_de_criacao,
                                        Doc.titulo
                                From Fensator.Logo Doc 
                                Inner Join Fensator.logo_ficha Dcf 
	                                on Dcf.id_logo = Doc.id
                                Inner Join Fensator.ficha_inscricao fic 
	                                on fic.id = Dcf.id_ficha_inscricao
                                Where fic.id = :id")
                   .SetInt32("id", idFicha).List<object[]>();

            // A ficha with no linked logos yields a new empty list here.
            if (result != null && !(result.Count > 0))
                return new List<LogoModel>();

            IList<LogoModel> retorno = new List<LogoModel>();


            foreach (object[] objeto in result)
            {
                retorno.Add(new LogoModel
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
