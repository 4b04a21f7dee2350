/*
 * Manages ReferenciaConfiguracoes parameter rows for the current reference year under
 * api/referenciaConfig. Both list actions keep only rows whose Referencia.Year equals
 * UserHelpper.ReferenceYear. GetConfiguracoesReferenciaSegmento then reads two named parameters
 * from those rows into a ReferenciaConfigSegmentoModel. MapPost attaches each new row to the
 * Reference of that same year, and GetReferenciaModel delegates entirely to
 * UtilReferenciaConfiguracoes.
 */
using FENSATOR.DataAccess;
using AutoMapper;
using FENSATOR.Entities;
using FrameworkWebApi.Controllers;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.Entities;
using FENSATOR.Models;
using FrameworkWebApi.Filters;
using FENSATOR.Entities.Inscricao;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;
using System.Linq.Expressions;
using FrameworkWebApi.Models;
using FENSATOR.Utilities;
using FENSATOR.Models.ReferenciaConfiguracoes;

namespace FENSATOR.Controllers
{
	[CustomExceptionFilter]
	[RoutePrefix("api/referenciaConfig")]
	public class ReferenciaConfigController : EntityNHController<ReferenciaConfiguracoes, ReferenciaConfiguracoesModel>
	{
		public ReferenciaConfigController(IEntityRepository<ReferenciaConfiguracoes> repository, EntityValidator<ReferenciaConfiguracoes> validator) : base(repository, validator)
		{
		}

        [Route("GetConfiguracoesReferencia", Name = "GetConfiguracoesReferencia")]
        public IList<ReferenciaConfiguracoes> GetConfiguracoesReferencia()
        {
            // Rows from other years are excluded, and a year with no rows gives an empty list.
            List<ReferenciaConfiguracoes> listaConfig = _repository.Where(x =>
            x.Referencia.Year == UserHelpper.ReferenceYear).ToList();
            return Mapper.Map<IList<ReferenciaConfiguracoes>>(listaConfig);
        }

        [Route("GetReferenciaModel", Name = "GetReferenciaModel")]
        public ReferenciaConfigModel GetReferenciaModel()
        {
            return UtilReferenciaConfiguracoes.ObterConfiguracoes();
        }

        [Route("GetConfiguracoesReferenciaSegmento", Name = "GetConfiguracoesReferenciaSegmento")]
		public ReferenciaConfigSegmentoModel GetConfiguracoesReferenciaSegmento()
        {
            List<ReferenciaConfiguracoes> listaConfig = _repository.Where(x =>
            x.Referencia.Year == UserHelpper.ReferenceYear).ToList();

            // When the current year has no rows, the action returns null rather than a model with
            // defaults.
            if(listaConfig.Count > 0)
			{
                var modelRetorno = new ReferenciaConfigSegmentoModel();
                // If several rows share a Parametro, FirstOrDefault takes the first one in list
                // order. A missing parameter gives null.
                var quantidadeMaximaSegmento = listaConfig.Where(x => x.Parametro == ReferenciaConfigConstants.SEGMENTO_QUANTIDADE_MAXIMA).
                    Select(x => x.Valor).FirstOrDefault();
                // The flag is true only on an exact, case-sensitive match with VALUE_TRUE. A
                // missing row gives null and therefore false.
                modelRetorno.UsarSegmentoPrincipal = listaConfig.Where(x => x.Parametro == ReferenciaConfigConstants.SEGMENTO_PRINCIPAL).
                    Select(x => x.Valor).FirstOrDefault() == ReferenciaConfigConstants.VALUE_TRUE ? true : false;

                int quantidade = 1;
                // A missing or non-numeric value falls back to 1. For example, "3" yields 3, while
                // null or "abc" yields 1. On failure TryParse sets quantidade to 0, so it is the
                // ternary that supplies the 1.
                modelRetorno.QuantidadeMaximaSegmentos = int.TryParse(quantidadeMaximaSegmento, out quantidade) ? quantidade : 1;
                return modelRetorno;
            }

            return null;

        }

        protected override ReferenciaConfiguracoes MapPost(ReferenciaConfiguracoesModel entityModel)
        {
            ReferenciaConfiguracoes configuracao = base.MapPost(entityModel);

            // The Reference is looked up again on every post. If no Reference exists for the year,
            // FirstOrDefault leaves Referencia null.
            configuracao.Referencia = new FrameworkWebApi.DataAccess.NH.EntityRepositoryBase<Reference>().Where(x => x.Year == UserHelpper.ReferenceYear).FirstOrDefault();

            return configuracao;
        }
    }
}
