/*
 * Defines a PMSI field enum, NON_DEF as its zero default, and an interface exposing one.
 */
namespace Quatevia.LeddaHad.SERVICE
{
    public enum champPMSI
    {
        NON_DEF,
        MCO,
        SSR,
        HAD
    }
    public interface IChampPMSI
    {
        champPMSI Code { get; set; }
    }
}
