/*
 * Describes one column for the GestionBase imports: a name, a width in characters and a DbType.
 * InsertionParFichierParFormat reads consecutive fixed-width slices by Longueur, and both it and
 * the list-based Insertion bind parameters with Type.
 */
using System;

using System.Data;

namespace Quatevia.LeddaHad.DAL
{
    public class Format
    {
        string _nom;

        public string Nom
        {
            get { return _nom; }
            set { _nom = value; }
        }
        int _longueur;

        public int Longueur
        {
            get { return _longueur; }
            set { _longueur = value; }
        }
        DbType _type;

        public System.Data.DbType Type
        {
            get { return _type; }
            set { _type = value; }
        }
        public Format(string nom, int longueur, DbType type)
        {
            _nom = nom;
            _longueur = longueur;
            _type = type;
        }
    }
}
