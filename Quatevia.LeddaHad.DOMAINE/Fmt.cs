/*
 * Holds one field of a fixed-width record as a start position, a length and a name. The format
 * classes fill lists of these in their constructors, one Fmt per field.
 */
namespace Quatevia.LeddaHad.DOMAINE
{
    public class Fmt
    {
        #region Member Variables - Variable Membres

        private int _position;
        private int _taille;
        private string _nom;

        #endregion

        #region Constructors - Constructeurs

        /// <summary>
        /// Values are stored as given, with no checks, so a negative position or size, overlapping
        /// fields or a null name are all accepted.
        /// </summary>
        public Fmt(int position, int taille, string nom)
        {
            _position = position;
            _taille = taille;
            _nom = nom;
        }

        #endregion

        #region Properties - Proprietes

        public int Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public int Taille
        {
            get { return _taille; }
            set { _taille = value; }
        }

        public string Nom
        {
            get { return _nom; }
            set { _nom = value; }
        }
        #endregion
    }
}
