// Stand-in for the sign-in server, the identity service and the permission store, none of which can be
// reached here. Users come from configuration (StubIdentity:Users); "Authorization: Bearer <userName>"
// signs a request in as that user, and each authorization policy name is a permission the user must
// hold ("*" grants all). The configured users are also served as the identity service's user feed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Text.Encodings.Web;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Volo.Abp.Identity
{
    public class IdentityUserData
    {
        public Guid Id { get; set; }

        public string UserName { get; set; }

        public string Name { get; set; }

        public string Surname { get; set; }

        public string Email { get; set; }

        public bool IsActive { get; set; }

        public List<string> Roles { get; set; } = new List<string>();

        public List<Guid> BranchIds { get; set; } = new List<Guid>();

        public List<string> Permissions { get; set; } = new List<string>();
    }

    public interface IIdentityUserFeed
    {
        Task<List<IdentityUserData>> GetUsersAsync();
    }

    public static class StubIdentityServiceCollectionExtensions
    {
        public const string PermissionClaimType = "permission";

        public static IServiceCollection AddStubIdentity(this IServiceCollection services)
        {
            services.AddSingleton<IIdentityUserFeed, ConfiguredIdentityUserFeed>();
            services.AddSingleton<IAuthorizationPolicyProvider, PermissionPolicyProvider>();
            services.AddAuthentication("Bearer").AddScheme<AuthenticationSchemeOptions, UserNameBearerHandler>("Bearer", null);
            services.AddAuthorization();
            return services;
        }
    }

    internal class ConfiguredIdentityUserFeed : IIdentityUserFeed
    {
        private readonly IConfiguration _configuration;

        public ConfiguredIdentityUserFeed(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        public Task<List<IdentityUserData>> GetUsersAsync()
        {
            return Task.FromResult(_configuration.GetSection("StubIdentity:Users").Get<List<IdentityUserData>>() ?? new List<IdentityUserData>());
        }
    }

    internal class UserNameBearerHandler : AuthenticationHandler<AuthenticationSchemeOptions>
    {
        private readonly IIdentityUserFeed _users;

        public UserNameBearerHandler(IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder, IIdentityUserFeed users)
            : base(options, logger, encoder)
        {
            _users = users;
        }

        /// <summary>
        /// The bearer value is matched as a plain user name against configuration, with no token or
        /// signature check, unlike a JWT bearer handler.
        /// </summary>
        protected override async Task<AuthenticateResult> HandleAuthenticateAsync()
        {
            var header = Request.Headers.Authorization.ToString();
            if (!header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                return AuthenticateResult.NoResult();
            }

            var userName = header.Substring("Bearer ".Length).Trim();
            var user = (await _users.GetUsersAsync()).FirstOrDefault(u => u.UserName == userName);
            if (user == null)
            {
                return AuthenticateResult.Fail("Unknown user.");
            }

            var claims = new List<Claim>
            {
                new Claim("sub", user.Id.ToString()),
                new Claim(ClaimTypes.NameIdentifier, user.Id.ToString()),
                new Claim(ClaimTypes.Name, user.UserName)
            };
            claims.AddRange(user.Permissions.Select(p => new Claim(StubIdentityServiceCollectionExtensions.PermissionClaimType, p)));
            var principal = new ClaimsPrincipal(new ClaimsIdentity(claims, Scheme.Name));
            return AuthenticateResult.Success(new AuthenticationTicket(principal, Scheme.Name));
        }
    }

    internal class PermissionPolicyProvider : DefaultAuthorizationPolicyProvider
    {
        public PermissionPolicyProvider(IOptions<AuthorizationOptions> options)
            : base(options)
        {
        }

        public override async Task<AuthorizationPolicy> GetPolicyAsync(string policyName)
        {
            // Any policy name that isn't registered becomes a check for a matching permission
            // claim or "*"; ABP instead resolves permissions through its permission definitions
            // and store, not through claims.
            return await base.GetPolicyAsync(policyName) ?? new AuthorizationPolicyBuilder()
                .RequireAuthenticatedUser()
                .RequireAssertion(c => c.User.HasClaim(x =>
                    x.Type == StubIdentityServiceCollectionExtensions.PermissionClaimType && (x.Value == policyName || x.Value == "*")))
                .Build();
        }
    }
}
