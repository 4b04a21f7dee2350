using FrameworkWebApi.Entities;

namespace FrameworkWebApi.Models
{
    /// <summary>
    /// A login user's new data at the sign-in service.
    /// </summary>
    public class UserPutModel
    {
        public string UserName { get; set; }
        public string Name { get; set; }
        public string Identification { get; set; }
        public Status Status { get; set; } = Status.Ativo;
    }
}
