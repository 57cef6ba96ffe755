/*
 * Issues and checks HMAC-SHA256 signed JWTs that carry a user id as the Name claim. GenerateToken
 * signs with the base64 JwtSecret app setting, and ValidateToken verifies with a key built from
 * that same setting. A token therefore validates only while the secret stays unchanged.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Configuration;
using Microsoft.IdentityModel.Tokens;

namespace Ixnerix.BusinessLogic
{
    public class JwtManager
    {
        /// <summary>
        /// Read once, when the type is initialized. It must be valid base64; otherwise
        /// GenerateToken throws, and ValidateToken catches the error and returns null.
        /// </summary>
        public static readonly string Secret = ConfigurationManager.AppSettings["JwtSecret"];

        public string GenerateToken(string userId, int expireMinutes = 20)
        {
            byte[] key = Convert.FromBase64String(Secret);

            var tokenHandler = new JwtSecurityTokenHandler();
            var now = DateTime.UtcNow;

            var value = ConfigurationManager.AppSettings["JwtTokenExpiresMinutes"];
            int time;
            // A JwtTokenExpiresMinutes setting that parses as an integer overrides the argument.
            // For example, a setting of "60" gives an expiry 60 minutes after now, whatever the
            // caller passed in.
            if (!String.IsNullOrEmpty(value) && int.TryParse(value, out time))
            {
                expireMinutes = time;
            }
            
            var tokenDescriptor = new SecurityTokenDescriptor
            {
                Subject = new ClaimsIdentity(
                       new[] { new Claim(ClaimTypes.Name, userId)}),

                Expires = now.AddMinutes(Convert.ToInt32(expireMinutes)),

                SigningCredentials = new SigningCredentials(
                    new SymmetricSecurityKey(key),
                    "http://www.w3.org/2001/04/xmldsig-more#hmac-sha256")
            };


            var stoken = tokenHandler.CreateToken(tokenDescriptor);
            // Serializes the token to the compact header.payload.signature string.
            var token = tokenHandler.WriteToken(stoken);

            return token;
        }

        /// <summary>
        /// The user id of a token from GenerateToken, or null when its signature or lifetime does not hold.
        /// </summary>
        public string ValidateToken(string token)
        {
            try
            {
                // Issuer and audience are not checked because GenerateToken sets neither. The
                // lifetime check is left at the library default.
                var parameters = new TokenValidationParameters
                {
                    ValidateIssuer = false,
                    ValidateAudience = false,
                    IssuerSigningKey = new SymmetricSecurityKey(Convert.FromBase64String(Secret))
                };
                SecurityToken validated;
                var principal = new JwtSecurityTokenHandler().ValidateToken(token, parameters, out validated);
                return principal.FindFirst(ClaimTypes.Name)?.Value;
            }
            catch (Exception)
            {
                // Any failure, such as a malformed token, a bad signature, an expired token or an
                // undecodable secret, comes out as null.
                return null;
            }
        }
    }
}
