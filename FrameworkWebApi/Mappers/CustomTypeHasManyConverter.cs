using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using FrameworkWebApi.Entities;
using FrameworkWebApi.Models;

namespace FrameworkWebApi.Mappers
{
    /// <summary>
    /// Merges a posted one-to-many list into the entity's own collection by Id: matches are mapped
    /// in place, new items added, missing ones removed (so NHibernate's orphan delete sees them).
    /// </summary>
    public class CustomTypeHasManyConverter<TModel, TEntity> : ITypeConverter<IList<TModel>, IList<TEntity>>
        where TModel : Model
        where TEntity : Entity
    {
        public IList<TEntity> Convert(IList<TModel> source, IList<TEntity> destination, ResolutionContext context)
        {
            destination = destination ?? new List<TEntity>();
            var kept = new List<TEntity>();
            foreach (var model in source ?? new List<TModel>())
            {
                var entity = model.Id == 0 ? null : destination.FirstOrDefault(e => e.Id == model.Id);
                if (entity == null)
                {
                    entity = context.Mapper.Map<TModel, TEntity>(model);
                    entity.Id = 0;
                    destination.Add(entity);
                }
                else
                {
                    context.Mapper.Map(model, entity);
                }
                kept.Add(entity);
            }
            foreach (var entity in destination.Except(kept).ToList())
                destination.Remove(entity);
            return destination;
        }
    }
}
