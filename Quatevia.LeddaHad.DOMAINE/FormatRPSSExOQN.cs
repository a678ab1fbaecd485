using System.Collections.Generic;

namespace Quatevia.LeddaHad.DOMAINE
{
    /// <summary>
    /// cette classe contient les champs des fichiers de type RPSS specifiques pour une version du format OQN
    /// </summary>
    public class FormatRPSSExOQN
    {
        #region Member Variables - Variable Membres

        private List<Fmt> _lstFormatRPSS = new List<Fmt>();
        
        /// <summary>
        /// This class has the same layout as the DGF variant except that the stay number is 9
        /// characters long. Characters 50 to 60 are not mapped by this list.
        /// </summary>
        private int posnumsejHAD = 41;
        private int taillenumsejHAD = 9;
        /// <summary>
        /// The dates and the exit mode keep the same positions as in DGF, even though the stay
        /// number is shorter.
        /// </summary>
        private int posnumseqsejHAD = 105;
        private int taillenumseqsejHAD = 4;
        private int posdatedeb = 85;
        private int tailledatedeb = 8;
        private int posdatefin = 95;
        private int tailledatefin = 8;
        private int posdatefinseq = 117;
        private int tailledatefinseq = 8;
        private int posmodesortie = 103;
        private int taillemodesortie = 1;

        #endregion

        #region Constructors - Constructeurs

        /// <summary>
        /// remplit la liste des champs du format avec la position le nom du champ et la taille
        /// </summary>
        public FormatRPSSExOQN()
        {
            // The names match those in FormatRPSSExDGF, so one piece of code can read either
            // variant by name.
            _lstFormatRPSS.Add(new Fmt(posnumsejHAD, taillenumsejHAD, "NUMSEJHAD"));
            _lstFormatRPSS.Add(new Fmt(posnumseqsejHAD, taillenumseqsejHAD, "NUMSEQSEJHAD"));
            _lstFormatRPSS.Add(new Fmt(posdatedeb, tailledatedeb, "DATEDEB"));
            _lstFormatRPSS.Add(new Fmt(posdatefin, tailledatefin, "DATEFIN"));
            _lstFormatRPSS.Add(new Fmt(posdatefinseq, tailledatefinseq, "DATEFINSEQ"));
            _lstFormatRPSS.Add(new Fmt(posmodesortie, taillemodesortie, "MODESORTIE"));
        }

        #endregion

        #region Properties - Proprietes

        /// <summary>
        /// A caller can replace this list through the setter. Doing so drops the layout built in
        /// the constructor.
        /// </summary>
        public List<Fmt> LstFormatRPSS
        {
            get { return _lstFormatRPSS; }
            set { _lstFormatRPSS = value; }
        }

        #endregion
    }
}
