/*
 * AutoMapper value resolver that sets PlanilhaOrcamentaria.Tipo from the model. It reuses the
 * attached entity when the ids match and otherwise loads the entity by id.
 */
using AutoMapper;
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;
using FENSATOR.Models.Inscricao;
using System.Linq;

namespace FENSATOR.DataAccess.Mappings.CustomResolvers
{
	public class CustomResolverTipoLancamentoPlanilhaOrcamentaria : IValueResolver<PlanilhaOrcamentariaModel, PlanilhaOrcamentaria, TipoLancamentoPlanilhaOrcamentaria>
    {
        public TipoLancamentoPlanilhaOrcamentaria Resolve(PlanilhaOrcamentariaModel source, PlanilhaOrcamentaria destination,
            TipoLancamentoPlanilhaOrcamentaria destMember, ResolutionContext context)
        {
            // A null Tipo in the model clears the destination's Tipo.
            if (source.Tipo == null)
                return null;

            // && binds before ||, so a reload happens when no Tipo is attached and the id is
            // positive, or when the attached id differs. For example, 2 against 5 loads 2, and 0
            // with nothing attached returns null.
            if (source.Tipo.Id > 0 && destination.Tipo == null || destination.Tipo != null && source.Tipo.Id != destination.Tipo.Id)
            {
                var repo = new EntityRepository<TipoLancamentoPlanilhaOrcamentaria>();
                return repo.FirstOrDefault(x => x.Id == source.Tipo.Id);
            }
            else
                return destination.Tipo;
        }
    }
}
