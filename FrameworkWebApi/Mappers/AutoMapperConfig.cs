using AutoMapper;
using FrameworkWebApi.Entities;
using FrameworkWebApi.Models;

namespace FrameworkWebApi.Mappers
{
    /// <summary>
    /// Configures the static AutoMapper Mapper with the framework's base maps and the two given profiles.
    /// </summary>
    public static class AutoMapperConfig
    {
        public static void Initialize<TProfile1, TProfile2>()
            where TProfile1 : Profile, new()
            where TProfile2 : Profile, new()
        {
            Mapper.Reset();
            Mapper.Initialize(cfg =>
            {
                cfg.AddProfile<FrameworkMappingsProfile>();
                cfg.AddProfile<TProfile1>();
                cfg.AddProfile<TProfile2>();
            });
        }
    }

    /// <summary>
    /// The base maps the application's profiles include: File and Reference with their models.
    /// </summary>
    public class FrameworkMappingsProfile : Profile
    {
        public FrameworkMappingsProfile()
        {
            CreateMap<File, FileModel>();
            CreateMap<FileModel, File>()
                .ForMember(d => d.DataDeCriacao, opt => opt.Ignore())
                .ForMember(d => d.DataDaUltimaAlteracao, opt => opt.Ignore())
                .ForMember(d => d.UsuarioDaUltimaAlteracao, opt => opt.Ignore());
            CreateMap<Reference, ReferenceModel>();
            // A new object, never mapped into a loaded year, which would rewrite it.
            CreateMap<ReferenceModel, Reference>().ConvertUsing(m => m == null ? null : new Reference { Id = m.Id, Year = m.Year, Status = m.Status });
        }
    }
}
