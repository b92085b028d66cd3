// Stand-in for the version web site, which can't be reached from here: an HTTP proxy on this machine
// that prints each requested URL and answers it with the file of that name from a folder, or 404.
using System;
using System.IO;
using System.Net;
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
        /// Démarre le proxy sur le port, servant les fichiers du dossier
        /// </summary>
        public static void Demarrer(int _port, string _dossier)
        {
            HttpListener _listener = new HttpListener();
            _listener.Prefixes.Add(string.Format("http://*:{0}/", _port));
            _listener.Start();
            Task.Run(() =>
            {
                while (true)
                {
                    HttpListenerContext _contexte = _listener.GetContext();
                    Console.WriteLine(_contexte.Request.RawUrl);
                    string _fichier = Path.Combine(_dossier, Path.GetFileName(_contexte.Request.Url.AbsolutePath));
                    if (File.Exists(_fichier))
                        _contexte.Response.Close(File.ReadAllBytes(_fichier), false);
                    else
                    {
                        _contexte.Response.StatusCode = 404;
                        _contexte.Response.Close();
                    }
                }
            });
        }
    }
}
