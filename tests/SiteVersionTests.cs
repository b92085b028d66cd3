/*
 * Tests version and SQL-update lookups through the proxy of SiteVersion.Demarrer, which serves
 * files from a temporary folder. The static constructor starts the proxy once and routes web
 * requests through it; the instance constructor rewrites the served files and clears captured
 * output before each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using BelviRo.Stubs;
using Xunit;

namespace BelviRo.Tests
{
    // une seule classe : le proxy est commun à tout le processus
    public class SiteVersionTests
    {
        private static readonly string _dossier = Directory.CreateTempSubdirectory().FullName;
        private static readonly StringWriter _journal = new StringWriter();

        static SiteVersionTests()
        {
            // Captures console output so tests can check the request lines the proxy prints.
            Console.SetOut(_journal);
            // Port 0 lets the proxy take a free port, which Demarrer returns.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + SiteVersion.Demarrer(0, _dossier));
            X509Certificate2 _site = X509Certificate2.CreateFromPem(File.ReadAllText(Path.Combine(_dossier, "site.pem")));
            // Accepts only the certificate written to site.pem, so the https tunnel opened by
            // CONNECT can succeed.
            ServicePointManager.ServerCertificateValidationCallback = (_objet, _certificat, _chaine, _erreurs) => _site.Equals(_certificat);
        }

        public SiteVersionTests()
        {
            File.WriteAllText(Path.Combine(_dossier, "version" + Toolbox.GetBitVersion() + ".txt"), "06.09.023\n06.09.022\n");
            File.WriteAllText(Path.Combine(_dossier, "ouverture.txt"), "ok\n");
            File.WriteAllText(Path.Combine(_dossier, "sqlserverupdate.txt"), "maj_01.sql\nmaj_02.sql\nmaj_03.sql\n");
            _journal.GetStringBuilder().Clear();
        }

        [Fact]
        public void GetVersionRetourneLaPremiereLigne()
        {
            string _message;
            Assert.Equal("06.09.023", CheckVersion.GetVersion(out _message));
            Assert.Equal(string.Empty, _message);
        }

        [Fact]
        public void LireVersionPrevientLeSite()
        {
            CheckVersion.LireVersion();
            // The proxy prints each request line, so the journal shows which path LireVersion
            // requested.
            Assert.Contains("/ouverture.txt?D=", _journal.ToString());
        }

        [Fact]
        public void GetUpdateAvailableRetourneLesFichiersDansLOrdre()
        {
            Exception _ex;
            Assert.Equal(new List<string> { "maj_01.sql", "maj_02.sql", "maj_03.sql" }, SqlServerUpdate.GetUpdateAvailable(out _ex));
            Assert.Null(_ex);
            Assert.Contains("CONNECT version.dalbelor.example", _journal.ToString());
        }

        [Fact]
        public void FichiersAbsentsDonnentLErreur()
        {
            // With every file gone the proxy answers 404; LireVersion then must only not throw.
            foreach (string _fichier in Directory.GetFiles(_dossier))
                File.Delete(_fichier);

            string _message;
            Assert.Equal(string.Empty, CheckVersion.GetVersion(out _message));
            Assert.NotEqual(string.Empty, _message);

            Exception _ex;
            Assert.Empty(SqlServerUpdate.GetUpdateAvailable(out _ex));
            Assert.NotNull(_ex);

            CheckVersion.LireVersion();
        }
    }
}
