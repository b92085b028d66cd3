/*
 * Downloads a remote list of SQL update file names, one per line, using a ten-second timeout,
 * proxy credentials from Credentials.GetCredential and a time query value from Toolbox.GetHeure to
 * avoid cached copies.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;

namespace BelviRo
{
    public static class SqlServerUpdate
    {
        /// <summary>
        /// Retoune la liste de Sql à mettre à jour sur la base de donnée
        /// </summary>
        /// <returns></returns>
        public static List<string> GetUpdateAvailable(out Exception _ex)
        {
            _ex = null;
            List<string> _lstNomFichier = new List<string>();

            try
            {
                WebRequest _webRequestListFichier = WebRequest.Create(string.Format("https://version.dalbelor.example/sqlserverupdate.txt?D={0}", Toolbox.GetHeure()));
                _webRequestListFichier.Timeout = 10000;
                _webRequestListFichier.Proxy.Credentials = Credentials.GetCredential();
                using (StreamReader _reponseListFichier = new StreamReader(_webRequestListFichier.GetResponse().GetResponseStream()))
                {
                    string nomFichier;
                    // Every line is kept in order, empty ones included. If reading fails, the
                    // exception goes out through _ex and the list holds only the lines read before
                    // the failure, so callers must check _ex before trusting the list.
                    while ((nomFichier = _reponseListFichier.ReadLine()) != null)
                        _lstNomFichier.Add(nomFichier);

                    _reponseListFichier.Close();
                }
            }
            catch (Exception _exception)
            {
                _ex = _exception;
            }

            return _lstNomFichier;
        }
    }
}
