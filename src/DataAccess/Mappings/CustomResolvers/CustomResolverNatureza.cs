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
    /// Synchronises the form's nature collection and returns the main nature. The collection is
    /// updated as a side effect rather than through the return value.
    /// </summary>
    public class CustomResolverNatureza : IValueResolver<FichaInscricaoModel, FichaInscricao, Natureza>
    {
        public Natureza Resolve(FichaInscricaoModel source, FichaInscricao destination, Natureza destMember, ResolutionContext context)
        {
            if (source.Naturezas == null)
                destination.Naturezas = null;
            else
            {
                var repo = new EntityRepository<Natureza>();

                // The list is rebuilt when the counts differ, any posted item lacks a description or
                // any posted id is not in the list. Items posted with only an id are treated as
                // needing a reload. Equal counts with full descriptions and the same ids leave the
                // collection untouched.
                if (source.Naturezas.Count != destination.Naturezas.Count || source.Naturezas.Any(x => string.IsNullOrWhiteSpace(x.Descricao)) || source.Naturezas.Any(x => !destination.Naturezas.Any(y => y.Id == x.Id)))
                {
                    destination.Naturezas.Clear();

                    // Each item is replaced by the entity loaded by id, keeping the posted order.
                    foreach (var naturezaModel in source.Naturezas)
                    {
                        var natureza = repo.FirstOrDefault(x => x.Id == naturezaModel.Id);
                        destination.Naturezas.Add(natureza);
                    }
                }
            }

            // The main nature follows the same rule: null clears it, a changed id reloads it, and
            // the same id keeps it.
            return source.NaturezaPrincipal == null ? null : source.NaturezaPrincipal.Id > 0 && destination.NaturezaPrincipal == null || destination.NaturezaPrincipal != null && source.NaturezaPrincipal.Id != destination.NaturezaPrincipal.Id ? new EntityRepository<Natureza>().FirstOrDefault(x => x.Id == source.NaturezaPrincipal.Id) : destination.NaturezaPrincipal;
        }
    }
}
