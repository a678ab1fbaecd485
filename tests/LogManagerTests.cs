/*
 * Checks that constructing a LeddaException, without throwing it, appends to the error log: the
 * exception gets a message and a context, then log-error.txt under the application data folder and
 * the REP_LOG setting is read back for both labelled lines.
 */
using System;
using System.Configuration;
using System.IO;
using Quatevia.LeddaHad.Common;
using Xunit;

namespace Quatevia.LeddaHad.Tests
{
    public class LogManagerTests
    {
        [Fact]
        public void LeddaExceptionEcritLeJournalDesErreurs()
        {
            Environnement.NouveauRepertoire();
            new LeddaException("erreur de test", null, "contexte de test");

            string journal = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + ConfigurationManager.AppSettings["REP_LOG"] + "log-error.txt";
            // FileShare.ReadWrite lets this read open the log even while a writer still holds it.
            using (StreamReader lecteur = new StreamReader(new FileStream(journal, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                string contenu = lecteur.ReadToEnd();
                Assert.Contains("EXCEPTION : erreur de test", contenu);
                Assert.Contains("CONTEXT : contexte de test", contenu);
            }
        }
    }
}
