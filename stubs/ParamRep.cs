// Stand-in for the outside library Quatevia.Outils.ParamRep: the parameter folder QUATEVIA under
// the local application data, the working and backup folders saved in it, their export and import.
using System;
using System.IO;
using System.IO.Compression;
using Quatevia.Outils.ZipLib;

namespace Quatevia.Outils.ParamRep
{
    /// <summary>
    /// Gestion du répertoire de paramètres et des répertoires de travail et de sauvegarde.
    /// </summary>
    public static class ParamRepertoire
    {
        #region Propriétés

        /// <summary>
        /// Répertoire de paramètres : QUATEVIA sous les données d'application locales.
        /// </summary>
        public static string RepertoireParametre
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "QUATEVIA"); }
        }

        /// <summary>
        /// Fichier des répertoires enregistrés, une ligne par répertoire.
        /// </summary>
        public static string FichierRepertoires
        {
            get { return Path.Combine(RepertoireParametre, "ParamRepertoire.txt"); }
        }

        #endregion

        #region Méthodes

        /// <summary>
        /// Compresse le répertoire de paramètres dans le fichier zip donné.
        /// </summary>
        public static bool ExporterParametre(string application, string fichierZip)
        {
            try
            {
                Directory.CreateDirectory(RepertoireParametre);
                File.Delete(fichierZip);
                ZipFile.CreateFromDirectory(RepertoireParametre, fichierZip);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Décompresse un export de paramètres dans le répertoire donné.
        /// </summary>
        public static bool ImporterParametre(string fichierZip, string repertoire)
        {
            try
            {
                QuateviaZipNetLib zip = new QuateviaZipNetLib();
                zip.ZipFileName = fichierZip;
                zip.OutputFolder = repertoire;
                zip.Unzip();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Enregistre les répertoires de travail, de sauvegarde et le troisième répertoire donné.
        /// </summary>
        public static void SaveParamRepertoire(string repertoireTravail, string repertoireSauvegarde, string repertoireAutre)
        {
            Directory.CreateDirectory(RepertoireParametre);
            File.WriteAllLines(FichierRepertoires, new string[] { repertoireTravail, repertoireSauvegarde, repertoireAutre });
        }

        /// <summary>
        /// Vrai quand un fichier peut être écrit dans le répertoire.
        /// </summary>
        public static bool VerifAuthorisationRep(string repertoire)
        {
            try
            {
                string essai = Path.Combine(repertoire, Path.GetRandomFileName());
                File.WriteAllText(essai, "");
                File.Delete(essai);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Copie les fichiers de l'ancien répertoire de travail dans le nouveau.
        /// </summary>
        public static void CopierVersRepertoire(string source, string destination)
        {
            if (!Directory.Exists(source))
            {
                return;
            }
            Directory.CreateDirectory(destination);
            foreach (string fichier in Directory.GetFiles(source))
            {
                File.Copy(fichier, Path.Combine(destination, Path.GetFileName(fichier)), true);
            }
        }

        #endregion
    }
}

namespace Quatevia.Outils.ParamRep.Properties
{
    /// <summary>
    /// Répertoires de travail et de sauvegarde de l'utilisateur, lus dans le répertoire de paramètres.
    /// </summary>
    public sealed class Settings
    {
        #region Variables

        private static Settings defaultInstance = new Settings();

        #endregion

        #region Constructeurs

        private Settings()
        {
            string[] lignes = File.Exists(ParamRepertoire.FichierRepertoires) ? File.ReadAllLines(ParamRepertoire.FichierRepertoires) : new string[0];
            this.RepertoireTravail = lignes.Length > 0 ? lignes[0] : "";
            this.RepertoireSauvegarde = lignes.Length > 1 ? lignes[1] : "";
        }

        #endregion

        #region Propriétés

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        public string RepertoireTravail { get; set; }

        public string RepertoireSauvegarde { get; set; }

        #endregion

        #region Méthodes

        public void Save()
        {
            ParamRepertoire.SaveParamRepertoire(this.RepertoireTravail, this.RepertoireSauvegarde, "");
        }

        #endregion
    }
}
