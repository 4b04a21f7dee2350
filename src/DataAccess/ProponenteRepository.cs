/*
 * Repository for Proponente that reports the entity's own Usuario as its user and finds a
 * proponente id by user name.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;
using System.Linq;

namespace FENSATOR.DataAccess
{
    public class ProponenteRepository : EntityNHRepository<Proponente>
    {
        protected override string GetUserFromCustom(Proponente entity)
        {
            return entity.Usuario;
        }

        public int GetIdProponentePorUsuario(string userName)
        {
            var sql = Session.CreateSQLQuery("Select pro.id From Fensator.proponente pro where pro.usuario = :usuario");
            
            // FirstOrDefault yields 0 when no proponente has that usuario.
            return sql.SetString("usuario", userName).List<int>().FirstOrDefault();
        }
    }
}
