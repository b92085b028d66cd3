// Stand-in for the version web site: an HTTP proxy that prints each request line and answers with the file
// of that name from a folder, or 404; https in TLS, with a certificate written to DOSSIER/site.pem.
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BelviRo.Stubs
{
    public static class SiteVersion
    {
        // usage : dotnet run --project stubs -- PORT DOSSIER
        public static void Main(string[] args)
        {
            Demarrer(int.Parse(args[0]), args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Démarre le proxy sur le port (0 : un port libre), servant les fichiers du dossier, et renvoie son port
        /// </summary>
        public static int Demarrer(int _port, string _dossier)
        {
            X509Certificate2 _certificat = new CertificateRequest("CN=version.dalbelor.example", RSA.Create(), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1).CreateSelfSigned(DateTimeOffset.Now, DateTimeOffset.Now.AddYears(1));
            File.WriteAllText(Path.Combine(_dossier, "site.pem"), _certificat.ExportCertificatePem());
            TcpListener _listener = new TcpListener(IPAddress.Any, _port);
            _listener.Start();
            Task.Run(() =>
            {
                while (true)
                {
                    TcpClient _client = _listener.AcceptTcpClient();
                    Stream _flux = _client.GetStream();
                    string _requete = LireRequete(_flux);
                    if (_requete.StartsWith("CONNECT"))
                    {
                        _flux.Write(Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\n\r\n"));
                        _flux = new SslStream(_flux);
                        ((SslStream)_flux).AuthenticateAsServer(_certificat);
                        _requete = LireRequete(_flux);
                    }
                    string _fichier = Path.Combine(_dossier, Path.GetFileName(_requete.Split(' ')[1].Split('?')[0]));
                    _flux.Write(Encoding.UTF8.GetBytes(File.Exists(_fichier) ? "HTTP/1.1 200 OK\r\n\r\n" + File.ReadAllText(_fichier) : "HTTP/1.1 404 Not Found\r\n\r\n"));
                    _client.Close();
                }
            });
            return ((IPEndPoint)_listener.LocalEndpoint).Port;
        }

        // lit l'entête d'une requête, affiche et renvoie sa première ligne
        private static string LireRequete(Stream _flux)
        {
            StreamReader _lecteur = new StreamReader(_flux);
            string _requete = _lecteur.ReadLine();
            Console.WriteLine(_requete);
            while (!string.IsNullOrEmpty(_lecteur.ReadLine()))
            {
            }
            return _requete;
        }
    }
}
