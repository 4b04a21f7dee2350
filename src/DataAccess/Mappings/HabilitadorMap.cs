using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;
namespace FENSATOR.DataAccess.Mappings
{
    /// <summary>
    /// Maps enablers to fensator.habilitador; only the columns listed here are read or written by this
    /// map.
    /// </summary>
    public class HabilitadorMap : EntityNHMap<Habilitador>
    {
        public HabilitadorMap()
        {
            Schema("fensator");
            Table("habilitador");
            Map(x => x.NomeCompleto, "nome_completo");
            Map(x => x.Cpf, "cpf");
            Map(x => x.Email, "email");
            Map(x => x.Usuario, "usuario");
            Map(x => x.Status, "status");
        }
    }
}
