using System.Collections.Generic;

namespace Quatevia.LeddaHad.DOMAINE
{
    /// <summary>
    /// cette classe represente la classe des RAPSS avec en plus le numero de ligne dans le fichier
    /// </summary>
    public class RAPSS
    {
        #region Member Variables - Variable Membres
        /// <summary>
        /// Numeroligne records which line of the file the values came from, so that a mismatch
        /// found when comparing files can be traced back to its line.
        /// </summary>
        private int _numeroligne;
        private string _numerosequentielsejourHAD;
        /// <summary>
        /// One sequential stay number can have several sequence numbers. The list starts empty and
        /// is never null unless the setter is given null.
        /// </summary>
        private List<string> _numerosequencedansejour = new List<string>();

        #endregion

        #region Properties - Proprietes

        public int Numeroligne
        {
            get { return _numeroligne; }
            set { _numeroligne = value; }
        }
        public string NumerosequentielsejourHAD
        {
            get { return _numerosequentielsejourHAD; }
            set { _numerosequentielsejourHAD = value; }
        }
        public List<string> Numerosequencedansejour
        {
            get { return _numerosequencedansejour; }
            set { _numerosequencedansejour = value; }
        }

        #endregion
    }
}
