/*
 * Turns a JWT kept in browser local storage under the key "token" into the app's authentication
 * state. GetAuthenticationStateAsync parses the stored token, deletes it once expired, copies it
 * into the static Constants.JWTToken and builds the user from GetClaims. LoggedIn and LoggedOut
 * push a new state through NotifyAuthenticationStateChanged, the first from the stored token's
 * claims, the second after deleting it. GetClaims rereads the token from storage on each call and
 * maps its raw claim names to the types the app uses.
 */
using System;
using System.Security.Claims;
using Microsoft.AspNetCore.Components.Authorization;
using Blazored.LocalStorage;
using System.IdentityModel.Tokens.Jwt;
using System.Net.Http.Headers;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using System.Security.Principal;
using RenbeNor.Application.States;

namespace RenbeNor.Application.Providers.AuthStateProvider
{
    public class ApiAuthenticationStateProvider : AuthenticationStateProvider
    {
        private readonly ILocalStorageService _localStorage;

        public ApiAuthenticationStateProvider(ILocalStorageService _localStorage)
        {
            this._localStorage = _localStorage;
        }

        public override async Task<AuthenticationState> GetAuthenticationStateAsync()
        {
            try
            {
                // An identity with no authentication type reports IsAuthenticated as false, so
                // this principal stands for a signed-out user.
                var anonymous = new ClaimsPrincipal(new ClaimsIdentity());

                var tokenExist = await _localStorage.ContainKeyAsync("token");
                if (!tokenExist)
                {
                    return new AuthenticationState(anonymous);
                }

                // Retrieve the token from localStorage
                var token = await _localStorage.GetItemAsync<string>("token");
                // ReadJwtToken throws on a malformed string, which is logged and rethrown below; a
                // token with no exp claim has a ValidTo of DateTime.MinValue, so it is treated as
                // expired.
                var jwtToken = new JwtSecurityTokenHandler().ReadJwtToken(token);

                // Check if the token has expired
                if (jwtToken.ValidTo < DateTime.UtcNow)
                {
                    // Token has expired
                    await _localStorage.RemoveItemAsync("token");
                    return new AuthenticationState(anonymous);
                }

                // Store the token in the global constant for later use
                Constants.JWTToken = token;

                // Prepare claims from the token
                var claims = await GetClaims();

                // Set up the ClaimsPrincipal from the claims
                var claimsIdentity = new ClaimsIdentity(claims, "Cookies");
                // The non-empty authentication type "Cookies" is what makes IsAuthenticated true,
                // even when GetClaims found none of the expected claims.
                var user = new ClaimsPrincipal(claimsIdentity);

                // Return the authentication state
                return new AuthenticationState(user);
            }
            catch (Exception ex)
            {
                // Handle any exceptions, such as token parsing or local storage issues
                Console.WriteLine("Error during authentication state retrieval: " + ex.Message);
                // Rethrowing means callers see the failure instead of an anonymous user.
                throw;
            }
        }

        /// <summary>
        /// Expects the token to be saved to local storage already; expiry is not checked here, and
        /// with no stored token the state is still authenticated but has no claims.
        /// </summary>
        public async Task LoggedIn()
        {
            var claims = await GetClaims(); // Get the claims from the token
            var authState = Task.FromResult(new AuthenticationState(
                new ClaimsPrincipal(new ClaimsIdentity(claims, "jwt"))));

            // Notify auth state has changed
            NotifyAuthenticationStateChanged(authState);
        }

        /// <summary>
        /// The token is removed and the shared copy cleared before an anonymous state is announced,
        /// so later readers of Constants.JWTToken see null.
        /// </summary>
        public async Task LoggedOut()
        {
            await _localStorage.RemoveItemAsync("token");
            Constants.JWTToken = null;
            var authState = Task.FromResult(new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity())));
            NotifyAuthenticationStateChanged(authState);
        }

        private async Task<List<Claim>> GetClaims()
        {
            var claimList = new List<Claim>();

            // Retrieve the token from local storage
            string token = await _localStorage.GetItemAsync<string>("token");
            // The shared copy is filled only when it is empty, so an existing value is kept even
            // if storage now holds a different token.
            if (Constants.JWTToken == null)
            {
                Constants.JWTToken = token;
            }

            if (string.IsNullOrEmpty(token))
            {
                return new List<Claim>();
            }

            var handler = new JwtSecurityTokenHandler();
            var jwtToken = handler.ReadJwtToken(token);
            // Claims read this way keep the payload's short names, which is why the lookups below
            // match "unique_name" and "role" rather than ClaimTypes URIs.
            var claims = jwtToken.Claims.ToList();

            // Map relevant claims
            var userIdClaim = claims.FirstOrDefault(c => c.Type == "id");
            if (userIdClaim != null)
            {
                claimList.Add(new Claim("UserId", userIdClaim.Value)); // Map to a non-reserved claim type
            }

            var userNameClaim = claims.FirstOrDefault(c => c.Type == "unique_name");
            if (userNameClaim != null)
            {
                claimList.Add(new Claim(ClaimTypes.Name, userNameClaim.Value)); // Map to ClaimTypes.Name
            }

            var emailClaim = claims.FirstOrDefault(c => c.Type == "email");
            if (emailClaim != null)
            {
                claimList.Add(new Claim(ClaimTypes.Email, emailClaim.Value)); // Map to ClaimTypes.Email
            }

            var designationClaim = claims.FirstOrDefault(c => c.Type == "designation");
            if (designationClaim != null)
            {
                claimList.Add(new Claim("Designation", designationClaim.Value)); // Custom claim type
            }

            var departmentIdClaim = claims.FirstOrDefault(c => c.Type == "departmentId");
            if (departmentIdClaim != null)
            {
                claimList.Add(new Claim("departmentId", departmentIdClaim.Value)); // Custom claim type
            }

            // Every role claim is kept, while the claims above take only the first match; a
            // payload "role": ["Admin","User"] yields two ClaimTypes.Role claims, so IsInRole is
            // true for both.
            var roleClaims = claims.Where(c => c.Type == "role").ToList();
            foreach (var roleClaim in roleClaims)
            {
                if (roleClaim != null)
                {
                    claimList.Add(new Claim(ClaimTypes.Role, roleClaim.Value)); // Map to ClaimTypes.Role
                }
            }

            return claimList;
        }
    }
}
