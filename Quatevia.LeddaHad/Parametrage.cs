namespace Quatevia.LeddaHad
{
    /// <summary>
    /// Fins de nom des fichiers à traiter dans la paire d'archives PMSI décompressée.
    /// </summary>
    public static class Parametrage
    {
        #region Constantes

        /// <summary>
        /// Fichier des RAPSS (résumés anonymes).
        /// </summary>
        public const string FICHIER_RAPSS = ".rapss.txt";

        /// <summary>
        /// Fichier des RPSS (résumés avec le numéro de séjour).
        /// </summary>
        public const string FICHIER_RPSS = ".rpss.txt";

        /// <summary>
        /// Fichier ehpa joint au fichier d'échange sécurisé.
        /// </summary>
        public const string FICHIER_EHPA = ".ehpa.txt";

        #endregion
    }
}
