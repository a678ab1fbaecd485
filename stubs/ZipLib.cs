// Stand-in for the outside library Quatevia.Outils.ZipLib: unpacks a zip archive with the
// framework's System.IO.Compression.
using System.IO;
using System.IO.Compression;

namespace Quatevia.Outils.ZipLib
{
    /// <summary>
    /// Décompresse une archive zip dans un répertoire en écrasant les fichiers déjà présents.
    /// </summary>
    public class QuateviaZipNetLib
    {
        #region Propriétés

        public string ZipFileName { get; set; }

        public string OutputFolder { get; set; }

        #endregion

        #region Méthodes

        public void Unzip()
        {
            using (ZipArchive archive = ZipFile.OpenRead(this.ZipFileName))
            {
                foreach (ZipArchiveEntry entree in archive.Entries)
                {
                    string chemin = Path.Combine(this.OutputFolder, entree.FullName);
                    Directory.CreateDirectory(Path.GetDirectoryName(chemin));
                    if (!string.IsNullOrEmpty(entree.Name))
                    {
                        entree.ExtractToFile(chemin, true);
                    }
                }
            }
        }

        #endregion
    }
}
