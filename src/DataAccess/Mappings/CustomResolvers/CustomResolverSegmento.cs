using AutoMapper;
using FENSATOR.Entities;
using FENSATOR.Entities.Inscricao;
using FENSATOR.Models.Inscricao;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.DataAccess.NH;
using System.Linq;

namespace FENSATOR.DataAccess.Mappings.CustomResolvers
{
    /// <summary>
    /// Synchronises the form's segment collection and returns the main segment. The collection is
    /// changed as a side effect.
    /// </summary>
    public class CustomResolverSegmento : IValueResolver<FichaInscricaoModel, FichaInscricao, Segmento>
    {
        public Segmento Resolve(FichaInscricaoModel source, FichaInscricao destination, Segmento destMember, ResolutionContext context)
        {
            if (source.Segmentos == null)
                destination.Segmentos = null;
            else
            {
                var repo = new EntityRepository<Segmento>();

                // The collection is rebuilt when the counts differ, any posted segment has a blank
                // description or any posted id is not in the list. For example, two posted ids
                // against three stored segments clears the list and loads two.
                if (source.Segmentos.Count != destination.Segmentos.Count || source.Segmentos.Any(x => string.IsNullOrWhiteSpace(x.Descricao)) || source.Segmentos.Any(x => !destination.Segmentos.Any(y => y.Id == x.Id)))
                {
                    destination.Segmentos.Clear();

                    // Each segment is loaded by id and added in the posted order.
                    foreach (var segmentoModel in source.Segmentos)
                    {
                        var segmento = repo.FirstOrDefault(x => x.Id == segmentoModel.Id);
                        destination.Segmentos.Add(segmento);
                    }
                }
            }

            // The main segment uses the same rule: null clears it, a changed id reloads it, and an
            // unchanged id keeps it.
            return source.SegmentoPrincipal == null ? null : source.SegmentoPrincipal.Id > 0 && destination.SegmentoPrincipal == null || destination.SegmentoPrincipal != null && source.SegmentoPrincipal.Id != destination.SegmentoPrincipal.Id ? new EntityRepository<Segmento>().FirstOrDefault(x => x.Id == source.SegmentoPrincipal.Id) : destination.SegmentoPrincipal;
        }
    }
}
