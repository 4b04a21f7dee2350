/*
 * Exposes the current request's user from Context.Current: whether one is present, the user name,
 * the reference year, and roles lowercased.
 */
using System.Collections.Generic;
using System.Linq;
using FrameworkWebApi.Security;

namespace FENSATOR.Utilities
{
    public static class UserHelpper
    {
        public static bool HasValue => Context.Current.Data != null;

        public static string UserName => Context.Current.Data?.UserName;

        public static int ReferenceYear => Context.Current.Reference.Year;
        /// <summary>
        /// Null when the user has no roles or there is no user context.
        /// </summary>
        public static string FirstUserRole => GetRoles().FirstOrDefault();

        public static List<string> GetRoles()
        {
            return HasValue ? Context.Current.Data.Roles.Select(x => x.ToLower()).ToList() : new List<string>();
        }
    }
}
