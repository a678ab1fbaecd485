/*
 * Plain data record of three public fields, with no behavior.
 */
namespace Quatevia.LeddaHad
{
    public class InfoCand
    {
        public string NUMSEJA;
        public int NbJ;
        public string NUMSEJOUR;
    }
}
