/*
 * Runs GestionBase through table creation, inserts, updates, deletes and reads. It also covers
 * three ways of loading a text file: fixed-width fields, separated values and cuts at given
 * positions. The constructor deletes the base, so each test starts empty. Fichier supplies the
 * text as an in-memory UTF-8 reader with "\n" line endings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using Quatevia.LeddaHad.DAL;
using Xunit;

namespace Quatevia.LeddaHad.Tests
{
    public class GestionBaseTests
    {
        private readonly string _repertoire = Environnement.NouveauRepertoire();
        private readonly GestionBase _base = new GestionBase();

        public GestionBaseTests()
        {
            this._base.SuppressionBase();
        }

        private static StreamReader Fichier(params string[] lignes)
        {
            // Every line, the last one included, ends with "\n".
            return new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(string.Join("\n", lignes) + "\n")));
        }

        [Fact]
        public void CreationInsertionMiseAJourSuppressionSelection()
        {
            Assert.True(this._base.CreationNouvelleTable("CREATE TABLE T (NOM varchar(10), N integer)"));
            Assert.True(this._base.VerificationTableExist("T"));
            Assert.False(this._base.VerificationTableExist("T2"));

            this._base.Insertion("INSERT INTO T VALUES ('A', 1)");
            // Each object array is one row, and its values bind to the "?" marks in order.
            this._base.Insertion("INSERT INTO T VALUES (?, ?)", new List<object> { new object[] { "B", 2 }, new object[] { "C", 3 } },
                new List<Format> { new Format("NOM", 10, DbType.String), new Format("N", 4, DbType.Int32) });
            this._base.Update("UPDATE T SET N = 20 WHERE NOM = 'B'");
            this._base.Delete("DELETE FROM T WHERE NOM = 'C'");

            List<List<object>> lignes = this._base.Selection("SELECT NOM, N FROM T ORDER BY NOM");
            Assert.Equal(2, lignes.Count);
            // Integer columns come back as long, hence 1L.
            Assert.Equal(new object[] { "A", 1L }, lignes[0].ToArray());
            Assert.Equal(new object[] { "B", 20L }, lignes[1].ToArray());
            // 1 for A plus 20 for the updated B; C was deleted.
            Assert.Equal(21, this._base.SelectionCount("SELECT SUM(N) FROM T"));
            Assert.Equal("A", this._base.SelectionScalar("SELECT NOM FROM T WHERE N = 1"));
            // A scalar query that finds no row throws instead of returning null.
            Assert.ThrowsAny<Exception>(() => this._base.SelectionScalar("SELECT NOM FROM T WHERE N = 99"));
        }

        [Fact]
        public void ChargementParFormatConvertitDatesEtNombresEtAnnuleLeFichierEnErreur()
        {
            this._base.CreationNouvelleTable("CREATE TABLE F (NOLIGNE INTEGER PRIMARY KEY AUTOINCREMENT, NOM varchar(3), D datetime, N integer)");
            List<Format> formats = new List<Format> { new Format("NOM", 3, DbType.String), new Format("D", 8, DbType.DateTime), new Format("N", 4, DbType.Int32) };

            // Fields are read one after another with sizes 3, 8 and 4. "ABC030220110012" gives
            // ABC, 03022011 read as 3 February 2011, and 12. In "DEF        abcd", the blank date
            // and the non-numeric "abcd" become DBNull. In "GHI32132011    ", day 32 of month 13
            // is not a valid date and the blank number is empty, so both become DBNull.
            Assert.True(this._base.InsertionParFichierParFormat("INSERT INTO F (NOM, D, N) VALUES (?,?,?)",
                Fichier("ABC030220110012", "DEF        abcd", "GHI32132011    "), formats));

            List<List<object>> lignes = this._base.Selection("SELECT NOM, D, N FROM F ORDER BY NOLIGNE");
            Assert.Equal(new DateTime(2011, 2, 3), Convert.ToDateTime(lignes[0][1]));
            Assert.Equal(12L, lignes[0][2]);
            Assert.Equal(new object[] { "DEF", DBNull.Value, DBNull.Value }, lignes[1].ToArray());
            Assert.Equal(new object[] { "GHI", DBNull.Value, DBNull.Value }, lignes[2].ToArray());

            // "MN" is too short for the formats, so the call throws. The count stays at 3, so the
            // valid first line "JKL…" of the same file was not kept either.
            Assert.ThrowsAny<Exception>(() => this._base.InsertionParFichierParFormat("INSERT INTO F (NOM, D, N) VALUES (?,?,?)",
                Fichier("JKL010120110001", "MN"), formats));
            Assert.Equal(3, this._base.SelectionCount("SELECT COUNT(*) FROM F"));
        }

        [Fact]
        public void ChargementParSeparateurEtParDecoupe()
        {
            this._base.CreationNouvelleTable("CREATE TABLE S (NOM varchar(5), N integer)");
            List<DbType> types = new List<DbType> { DbType.String, DbType.Int32 };

            // Une ligne courte ne reprend pas les valeurs de la précédente.
            this._base.InsertionParFichier("INSERT INTO S VALUES (?,?)", Fichier("A;1", "Z", " ; "), types);
            // The last argument sets the separator to "|". As with ";", the short line "Y" gets
            // DBNull rather than the previous 2.
            this._base.InsertionParFichier("INSERT INTO S VALUES (?,?)", Fichier("B|2", "Y"), types, "|");
            // Positions are 1-based: position 3 with length 3 reads "C  ", trimmed to "C", and
            // position 6 with length 2 reads "03", stored as 3.
            this._base.InsertionParFichier("INSERT INTO S VALUES (?,?)", Fichier("xxC  03"), new int[] { 3, 6 }, new int[] { 3, 2 });

            List<List<object>> lignes = this._base.Selection("SELECT NOM, N FROM S ORDER BY NOM");
            // The " ; " line from the ";" file is stored with its NOM trimmed to "" and N as
            // DBNull, so it sorts first.
            Assert.Equal(new object[] { "", DBNull.Value }, lignes[0].ToArray());
            Assert.Equal(new object[] { "A", 1L }, lignes[1].ToArray());
            Assert.Equal(new object[] { "B", 2L }, lignes[2].ToArray());
            Assert.Equal(new object[] { "C", 3L }, lignes[3].ToArray());
            Assert.Equal(new object[] { "Y", DBNull.Value }, lignes[4].ToArray());
            Assert.Equal(new object[] { "Z", DBNull.Value }, lignes[5].ToArray());

            // "E;5;6" has one value too many and makes the call throw; "D;4" from the same file is
            // not kept either, so the count stays at 6.
            Assert.ThrowsAny<Exception>(() => this._base.InsertionParFichier("INSERT INTO S VALUES (?,?)", Fichier("D;4", "E;5;6"), types));
            Assert.Equal(6, this._base.SelectionCount("SELECT COUNT(*) FROM S"));
        }
    }
}
