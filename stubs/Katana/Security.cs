// Stand-in for Katana's security packages (Microsoft.Owin.Security, .Jwt, .OAuth, Microsoft.Owin.Cors):
// the option and provider types Startup fills in.
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Owin.Security.OAuth;

namespace Microsoft.Owin
{
    /// <summary>Names the class whose Configuration(IAppBuilder) runs at application start.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class OwinStartupAttribute : Attribute
    {
        public OwinStartupAttribute(Type startupType) { StartupType = startupType; }
        public Type StartupType { get; }
    }
}

namespace Microsoft.Owin.Security
{
    public enum AuthenticationMode { Active, Passive }

    public class AuthenticationTicket
    {
        public AuthenticationTicket(ClaimsIdentity identity) { Identity = identity; }
        public ClaimsIdentity Identity { get; }
    }
}

namespace Microsoft.Owin.Security.DataHandler.Encoder
{
    public class Base64UrlTextEncoder
    {
        public byte[] Decode(string text) => Base64UrlEncoder.DecodeBytes(text);
    }

    public static class TextEncodings
    {
        public static Base64UrlTextEncoder Base64Url { get; } = new Base64UrlTextEncoder();
    }
}

namespace Microsoft.Owin.Security.Jwt
{
    public interface IIssuerSecurityKeyProvider
    {
        string Issuer { get; }
        IEnumerable<SecurityKey> SecurityKeys { get; }
    }

    public class SymmetricKeyIssuerSecurityKeyProvider : IIssuerSecurityKeyProvider
    {
        public SymmetricKeyIssuerSecurityKeyProvider(string issuer, byte[] key)
        {
            Issuer = issuer;
            SecurityKeys = new[] { new SymmetricSecurityKey(key) };
        }
        public string Issuer { get; }
        public IEnumerable<SecurityKey> SecurityKeys { get; }
    }

    public class JwtBearerAuthenticationOptions
    {
        public AuthenticationMode AuthenticationMode { get; set; }
        public IEnumerable<string> AllowedAudiences { get; set; }
        public IEnumerable<IIssuerSecurityKeyProvider> IssuerSecurityKeyProviders { get; set; }
        public OAuthBearerAuthenticationProvider Provider { get; set; }
    }
}

namespace Microsoft.Owin.Security.OAuth
{
    /// <summary>
    /// Holds only the ticket. Katana's context also offers Validated, Rejected and SetError, so a
    /// handler here can read the identity but has no call to replace or reject it.
    /// </summary>
    public class OAuthValidateIdentityContext
    {
        public OAuthValidateIdentityContext(AuthenticationTicket ticket) { Ticket = ticket; }
        public AuthenticationTicket Ticket { get; }
    }

    /// <summary>Called once a bearer token is validated.</summary>
    public class OAuthBearerAuthenticationProvider
    {
        public Func<OAuthValidateIdentityContext, Task> OnValidateIdentity { get; set; } = c => Task.FromResult(0);
    }
}

namespace Microsoft.Owin.Cors
{
    /// <summary>Only AllowAll: any origin, header and method, with credentials.</summary>
    public class CorsOptions
    {
        /// <summary>
        /// Returns a bare object with no policy provider. Katana's AllowAll sets a PolicyProvider
        /// whose policy allows any origin, header and method.
        /// </summary>
        public static CorsOptions AllowAll => new CorsOptions();
    }
}
