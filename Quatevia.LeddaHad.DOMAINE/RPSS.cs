namespace Quatevia.LeddaHad.DOMAINE
{
    /// <summary>
    /// cette classe represente la classe des RPSS avec en plus le numero de ligne dans le fichier 
    /// </summary>
    public class RPSS
    {
        #region Member Variables - Variable Membres

        /// <summary>
        /// This class holds one stay number and one sequence number per line. RAPSS, by contrast,
        /// can hold several sequence numbers for a line.
        /// </summary>
        private int _numeroligne;
        private string _numerosejourHAD;
        private string _numerosequencesejourcomplet;

        #endregion

        #region Properties - Proprietes

        public int Numeroligne
        {
            get { return _numeroligne; }
            set { _numeroligne = value; }
        }

        public string NumerosejourHAD
        {
            get { return _numerosejourHAD; }
            set { _numerosejourHAD = value; }
        }

        /// <summary>
        /// The value is kept as text, as read from the line, so leading zeros and padding are not
        /// removed.
        /// </summary>
        public string Numerosequencesejourcomplet
        {
            get { return _numerosequencesejourcomplet; }
            set { _numerosequencesejourcomplet = value; }
        }

        #endregion
    }
}
