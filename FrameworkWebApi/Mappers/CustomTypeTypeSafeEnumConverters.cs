using AutoMapper;
using FrameworkWebApi.Models;
using FrameworkWebApi.Utilities.TypesSafe;

namespace FrameworkWebApi.Mappers
{
    /// <summary>
    /// Converts a type-safe enumeration value to its model (the Id).
    /// </summary>
    public class CustomTypeTypeSafeEnumEntityToModelConverter<TEntity, TModel> : ITypeConverter<TEntity, TModel>
        where TEntity : TypeSafeEnumGeneric<TEntity>
        where TModel : TypeSafeEnumModel, new()
    {
        public TModel Convert(TEntity source, TModel destination, ResolutionContext context)
        {
            if (source == null)
                return null;
            var model = destination ?? new TModel();
            model.Id = source.Id;
            return model;
        }
    }

    /// <summary>
    /// Converts a model back to the type-safe enumeration value with the same Id.
    /// </summary>
    public class CustomTypeTypeSafeEnumModelToEntityConverter<TModel, TEntity> : ITypeConverter<TModel, TEntity>
        where TModel : TypeSafeEnumModel
        where TEntity : TypeSafeEnumGeneric<TEntity>
    {
        public TEntity Convert(TModel source, TEntity destination, ResolutionContext context)
        {
            return source == null ? null : TypeSafeEnumGeneric<TEntity>.FromId(source.Id);
        }
    }
}
