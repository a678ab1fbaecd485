using System;
using System.Globalization;
using System.IO;
using System.Threading;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Quatevia.LeddaHad.Tests
{
    /// <summary>
    /// Profil utilisateur temporaire (données d'application) et culture française, communs à
    /// tous les tests.
    /// </summary>
    internal static class Environnement
    {
        internal static readonly string Racine = Path.Combine(Path.GetTempPath(), "ledda-tests-" + Guid.NewGuid().ToString("N"));

        static Environnement()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Racine, "config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Racine, "data"));
        }

        /// <summary>
        /// Retourne un nouveau répertoire vide, terminé par un séparateur.
        /// </summary>
        internal static string NouveauRepertoire()
        {
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture;
            string repertoire = Path.Combine(Racine, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(repertoire);
            return repertoire + Path.DirectorySeparatorChar;
        }
    }
}
