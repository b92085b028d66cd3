using System;
using System.Net;

namespace BelviRo
{
    public static class Credentials
    {
        /// <summary>
        /// renvoi login &amp; password du proxy
        /// </summary>
        /// <returns>object NetworkCredential</returns>
        public static NetworkCredential GetCredential()
        {
            // Selects the current user's default credentials for this host with the Basic scheme.
            Uri _uri = new Uri("http://dalbelor.example/");
            return CredentialCache.DefaultCredentials.GetCredential(_uri, "Basic");
        }
    }
}
