using System.Collections.Generic;

namespace FrameworkWebApi.Models
{
    /// <summary>
    /// A login user to create at the sign-in service.
    /// </summary>
    public class UserBaseModel
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public string Identification { get; set; }
        public List<string> Roles { get; set; }
    }
}
