namespace Quatevia.LeddaHad
{
    /// <summary>
    /// Textes SQL de l'intégration de l'archive PMSI et du tirage au sort.
    /// </summary>
    public static class Requete
    {
        #region Création des tables

        /// <summary>
        /// RAPSS : une ligne par ligne du fichier, numérotée dans l'ordre du fichier.
        /// </summary>
        public const string CREATE_TAB_RAPSS = "CREATE TABLE RAPSS (NOLIGNE INTEGER PRIMARY KEY AUTOINCREMENT, NUMSEQTIELSEJHAD varchar(5), NUMSEQDSSEJ varchar(4), DERSEQ varchar(1), NBJSEJ integer, ANNEESOR varchar(4), ANNEESORSOUSSEQ varchar(4), NBJSOUSSEQ integer)";

        /// <summary>
        /// RPSS : NOLIGNE est le numéro de la ligne dans le fichier RPSS d'origine.
        /// </summary>
        public const string CREATE_TAB_RPSS = "CREATE TABLE RPSS (NOLIGNE INTEGER PRIMARY KEY AUTOINCREMENT, NUMSEJHAD varchar(20), NUMSEQSEJHAD varchar(4), DATEDEB datetime, DATEFIN datetime, DATEFINSEQ datetime, MODESORTIE varchar(1))";

        /// <summary>
        /// TRA : jointure ligne à ligne des RAPSS et du fichier de chaînage.
        /// </summary>
        public const string CREATE_TAB_TRA = "CREATE TABLE TRA (NOLIGNE integer, NUMSEJA varchar(5), NUMSEQA varchar(4), NUMSEJ varchar(20), NUMSEQ varchar(5), DATEDEB datetime, DATEFIN datetime, DERSEQ varchar(1), DATEFINSEQ datetime, MODESORTIE varchar(1), ANNEESOR varchar(4), ANNEESORSOUSSEQ varchar(4), NBJSOUSSEQ integer)";

        #endregion

        #region Insertions

        /// <summary>
        /// Paramètres dans l'ordre de la liste des formats RAPSS.
        /// </summary>
        public const string INSERT_TAB_RAPSS = "INSERT INTO RAPSS (NUMSEQTIELSEJHAD, NUMSEQDSSEJ, DERSEQ, NBJSEJ, ANNEESOR, ANNEESORSOUSSEQ, NBJSOUSSEQ) values (?,?,?,?,?,?,?)";

        /// <summary>
        /// Paramètres dans l'ordre de la liste des formats RPSS.
        /// </summary>
        public const string INSERT_TAB_RPSS = "INSERT INTO RPSS (NUMSEJHAD, NUMSEQSEJHAD, DATEDEB, DATEFIN, DATEFINSEQ, MODESORTIE) values (?,?,?,?,?,?)";

        #endregion

        #region Tirage au sort

        /// <summary>
        /// Nombre total de journées des sous-séquences terminées dans l'année {0}.
        /// </summary>
        public const string NB_TOT_JOURNEE_CANDIDAT = "SELECT IFNULL(SUM(NBJSOUSSEQ), 0) FROM TRA WHERE ANNEESORSOUSSEQ = '{0}'";

        /// <summary>
        /// Séjours candidats de l'année {0} : NUMSEJA, nombre de journées, numéro de séjour.
        /// </summary>
        public const string SELECT_CANDIDATS = "SELECT NUMSEJA, SUM(NBJSOUSSEQ), NUMSEJ FROM TRA WHERE ANNEESORSOUSSEQ = '{0}' GROUP BY NUMSEJA, NUMSEJ";

        #endregion
    }
}
