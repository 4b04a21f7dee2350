using FluentNHibernate.Mapping;
using FrameworkWebApi.Entities;

namespace FrameworkWebApi.DataAccess.NH
{
    /// <summary>
    /// Maps the identity key to column "id".
    /// </summary>
    public class EntityMap<T> : ClassMap<T> where T : Entity
    {
        public EntityMap()
        {
            Id(x => x.Id, "id").GeneratedBy.Identity();
        }
    }

    /// <summary>
    /// Maps the key and the audit columns.
    /// </summary>
    public class EntityNHMap<T> : ClassMap<T> where T : EntityNH
    {
        public EntityNHMap()
        {
            Id(x => x.Id, "id").GeneratedBy.Identity();
            Map(x => x.DataDeCriacao, "data_de_criacao");
            Map(x => x.DataDaUltimaAlteracao, "data_da_ultima_alteracao");
            Map(x => x.UsuarioDaUltimaAlteracao, "usuario_da_ultima_alteracao");
        }
    }

    /// <summary>
    /// Maps a stored file: the audit columns plus name, extension, size and bytes.
    /// </summary>
    public class FileMap<T> : EntityNHMap<T> where T : File
    {
        public FileMap()
        {
            Map(x => x.Nome, "nome");
            Map(x => x.Extensao, "extensao");
            Map(x => x.Tamanho, "tamanho");
            Map(x => x.Conteudo, "conteudo").Length(int.MaxValue);
        }
    }

    /// <summary>
    /// Maps a reference year: key, year ("ano") and status.
    /// </summary>
    public class ReferenceMap<T> : ClassMap<T> where T : Reference
    {
        public ReferenceMap()
        {
            Id(x => x.Id, "id").GeneratedBy.Identity();
            Map(x => x.Year, "ano");
            Map(x => x.Status, "status");
        }
    }
}
