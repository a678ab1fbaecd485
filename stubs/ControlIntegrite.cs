// Stand-in for the outside library Quatevia.ControlIntegrite: a SHA-1 over the files' contents.
using System;
using System.IO;
using System.Security.Cryptography;

namespace Quatevia.ControlIntegrite
{
    /// <summary>
    /// Calcule la signature d'une liste de fichiers.
    /// </summary>
    public static class ControlIntegrite
    {
        /// <summary>
        /// Empreinte du contenu des fichiers, lus dans l'ordre donné, en hexadécimal.
        /// </summary>
        public static string CalculVersion(string[] fichiers)
        {
            using (SHA1 sha = SHA1.Create())
            {
                foreach (string fichier in fichiers)
                {
                    byte[] contenu = File.ReadAllBytes(fichier);
                    sha.TransformBlock(contenu, 0, contenu.Length, null, 0);
                }
                sha.TransformFinalBlock(new byte[0], 0, 0);
                return BitConverter.ToString(sha.Hash).Replace("-", "");
            }
        }
    }
}
