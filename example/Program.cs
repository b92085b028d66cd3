/*
 * Prints the version from CheckVersion.GetVersion, or its message when that is not empty, then
 * calls LireVersion and prints the SQL update file names joined by commas, or the exception's
 * message.
 */
using System;
using System.Collections.Generic;

namespace BelviRo.Exemple
{
    public static class Program
    {
        public static void Main()
        {
            string _message;
            string _version = CheckVersion.GetVersion(out _message);
            Console.WriteLine("Version : " + (_message == string.Empty ? _version : _message));

            CheckVersion.LireVersion();

            Exception _ex;
            List<string> _lstNomFichier = SqlServerUpdate.GetUpdateAvailable(out _ex);
            Console.WriteLine("Mises à jour SQL : " + (_ex == null ? string.Join(", ", _lstNomFichier) : _ex.Message));
        }
    }
}
