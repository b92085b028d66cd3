/*
 * Fetches the first line of a remote version text file using a web request with a three-second
 * timeout and the proxy credentials from Credentials.GetCredential. The file is chosen by whether
 * the OS is 32- or 64-bit, and the request carries the current time to the minute so that proxies
 * do not serve a cached copy. GetVersion returns that line, or an empty string with the exception
 * message in _message if the request fails. LireVersion requests another file, discards its
 * content and swallows any error.
 */
using System;
using System.Net;
using System.IO;

namespace BelviRo
{
    public static class CheckVersion
    {
        /// <summary>
        /// Retoune la version de DALBELOR disponible sur le site web
        /// </summary>
        /// <returns>ex: 06.09.023</returns>
        public static string GetVersion(out string _message)
        {
            _message = string.Empty;
            string _version = string.Empty;

            try
            {
                WebRequest _webRequestVersion = WebRequest.Create(string.Format("http://version.dalbelor.example/version{0}.txt?D={1}", Toolbox.GetBitVersion(), Toolbox.GetHeure()));
                _webRequestVersion.Timeout = 3000;
                _webRequestVersion.Proxy.Credentials = Credentials.GetCredential();
                using StreamReader _reponseVersion = new StreamReader(_webRequestVersion.GetResponse().GetResponseStream());
                // ReadLine returns null on an empty response, so the caller can receive null
                // rather than an empty string, with _message still empty.
                _version = _reponseVersion.ReadLine();
                _reponseVersion.Close();
            }
            catch (Exception _ex)
            {
                _message = _ex.Message;
            }

            return _version;
        }

        public static void LireVersion()
        {
            try
            {
                WebRequest _webRequestVersion = WebRequest.Create("http://version.dalbelor.example/ouverture.txt?D=" + Toolbox.GetHeure());
                _webRequestVersion.Timeout = 3000;
                _webRequestVersion.Proxy.Credentials = Credentials.GetCredential();
                using StreamReader _reponseVersion = new StreamReader(_webRequestVersion.GetResponse().GetResponseStream());
                _reponseVersion.ReadLine();
                _reponseVersion.Close();
            }
            catch (Exception)
            {
            }
        }

    }
}
