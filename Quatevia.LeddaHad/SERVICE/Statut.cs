/*
 * Declares status codes; NON_DEF is the zero value and so the default.
 */
namespace Quatevia.LeddaHad.SERVICE
{
    public enum Statut
    {
        NON_DEF,
        dgf,
        oqn,
        dgfoqn,
    }
}
