using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading;
using System.Web;
using FrameworkWebApi.DataAccess.NH;
using FrameworkWebApi.Entities;

namespace FrameworkWebApi.Security
{
    /// <summary>
    /// The calling user, read from the request's principal, and the reference year in use.
    /// </summary>
    public class Context
    {
        public static Context Current => new Context();

        private Reference _reference;

        private Context()
        {
            var identity = ((HttpContext.Current?.User ?? Thread.CurrentPrincipal) as ClaimsPrincipal)?.Identity as ClaimsIdentity;
            if (identity == null || !identity.IsAuthenticated)
                return;
            Data = new UserData
            {
                UserName = (identity.FindFirst(ClaimTypes.Name) ?? identity.FindFirst("unique_name"))?.Value,
                Roles = identity.Claims.Where(c => c.Type == ClaimTypes.Role || c.Type == "role").Select(c => c.Value).ToList()
            };
        }

        /// <summary>
        /// The logged-in user; null when anonymous.
        /// </summary>
        public UserData Data { get; }

        /// <summary>
        /// The reference year whose status is Ativo, read once per request.
        /// </summary>
        public Reference Reference
        {
            get
            {
                var items = HttpContext.Current?.Items;
                _reference = _reference ?? items?[typeof(Reference)] as Reference;
                if (_reference == null)
                {
                    using (var repository = new EntityRepository<Reference>())
                        _reference = repository.FirstOrDefault(x => x.Status == Status.Ativo);
                    if (items != null)
                        items[typeof(Reference)] = _reference;
                }
                return _reference;
            }
        }
    }

    /// <summary>
    /// A user's name and roles.
    /// </summary>
    public class UserData
    {
        public string UserName { get; set; }
        public List<string> Roles { get; set; }
    }
}
