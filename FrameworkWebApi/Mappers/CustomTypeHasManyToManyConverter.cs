/*
 * Syncs a many-to-many collection in place with the posted Ids. Entities that were not posted are
 * removed, and each posted Id not already present is loaded through a new repository with its own
 * session and added; Ids with no stored row are dropped.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using FrameworkWebApi.DataAccess.NH;
using FrameworkWebApi.Entities;
using FrameworkWebApi.Models;

namespace FrameworkWebApi.Mappers
{
    /// <summary>
    /// Rebuilds a many-to-many list from the posted Ids: the referenced entities are loaded, not
    /// mapped, so nothing is cascaded to them.
    /// </summary>
    public class CustomTypeHasManyToManyConverter<TModel, TEntity> : ITypeConverter<IList<TModel>, IList<TEntity>>
        where TModel : Model
        where TEntity : Entity
    {
        public IList<TEntity> Convert(IList<TModel> source, IList<TEntity> destination, ResolutionContext context)
        {
            destination = destination ?? new List<TEntity>();
            var ids = (source ?? new List<TModel>()).Select(m => m.Id).ToList();
            foreach (var entity in destination.Where(e => !ids.Contains(e.Id)).ToList())
                destination.Remove(entity);
            var repository = new EntityRepository<TEntity>();
            // Distinct and the presence test stop duplicates: destination {1,2} with posted Ids
            // {2,3,3} ends as {2,3}, with 3 loaded once.
            foreach (var id in ids.Distinct().Where(id => !destination.Any(e => e.Id == id)).ToList())
            {
                var entity = repository.Session.Get<TEntity>(id);
                if (entity != null)
                    destination.Add(entity);
            }
            return destination;
        }
    }
}
