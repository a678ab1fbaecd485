using System;
using System.Configuration;

namespace Quatevia.LeddaHad.SERVICE
{
    /// <summary>
    /// Etat global de l'application.
    /// </summary>
    public static class Etat
    {
        #region Variables
        private static champPMSI _champPMSI;
        public static int ANNEE_EN_COURS;
        public static DateTime PremJourPMSI;
        public static DateTime DerJourPMSI;
        public static bool ConflitUtilisateur = false;
        public static string CheminTravail = "";
        #endregion

        #region Propriétés

        /// <summary>
        /// Champ PMSI courant.
        /// </summary>
        public static champPMSI ChampPMSI
        {
            get { return _champPMSI; }
            set { _champPMSI = value; }
        }

        /// <summary>
        /// Répertoire de travail par défaut.
        /// </summary>
        public static string RepTravailDefaut
        {
            get
            {
                // Built at each read from ChampPMSI and ANNEE_EN_COURS, so both must be set before
                // use; for example champ SSR and year 2015 end in
                // "\QUATEVIA\ARAMIS_SSR\DATA_2015\".
                return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\QUATEVIA\\ARAMIS_" + ChampPMSI + "\\DATA_" + ANNEE_EN_COURS + "\\";
            }
        }

        /// <summary>
        /// Chemin complet de la base de données principale.
        /// </summary>
        public static string NomBDDPrincipale
        {
            get
            {
                // A non-empty CheminTravail takes precedence over the default folder.
                if (!string.IsNullOrEmpty(CheminTravail))
                {
                    // The trailing backslash is trimmed so REP_BD is expected to start with its
                    // own separator; missing settings are concatenated as empty.
                    return CheminTravail.TrimEnd('\\') + ConfigurationSettings.AppSettings["REP_BD"] + ConfigurationSettings.AppSettings["NOM_BD"];
                }
                return RepTravailDefaut.TrimEnd('\\') + ConfigurationSettings.AppSettings["REP_BD"] + ConfigurationSettings.AppSettings["NOM_BD"];
            }
        }
        #endregion
    }
}
