using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Quatevia.LeddaHad
{
    /// <summary>
    /// Classe permettant de générer des nombres aléatoires grace à la class RNGCryptoServiceProvider.
    /// </summary>
    class StrongRandomNumber
    {
        #region Variable(s) locale(s)

        private static readonly RNGCryptoServiceProvider _generator = new RNGCryptoServiceProvider();

        #endregion

        #region Methodes

        /// <summary>
        /// Liste générée
        /// </summary>
        /// <param name="minimumValue"></param>
        /// <param name="maximumValue"></param>
        /// <returns></returns>
        public static IEnumerable<int> Between(int minimumValue, int maximumValue)
        {
            // One value for each number of the range; a maximum one below the minimum gives an
            // empty list.
            var randomNumber = new byte[maximumValue - minimumValue + 1];
            _generator.GetBytes(randomNumber);

            List<int> listeNb = new List<int>();

            for (var i = 0; i < randomNumber.Length; i++)
            {
                var asDouble = Convert.ToDouble(randomNumber[i]);
                // Each byte is scaled to 0..1 and nudged just below 1, so byte 255 gives
                // floor(0.99999999999 * range) = range - 1 and the result stays within
                // minimumValue..maximumValue.
                var multiplier = Math.Max(0, (asDouble / 255d) - 0.00000000001d);
                var range = maximumValue - minimumValue + 1;
                // Example: minimum 1, maximum 6, byte 128: 128/255 is about 0.502, times range 6
                // is 3.01, floor gives 3, value 4.
                var randomValueInRange = Math.Floor(multiplier * range);
                listeNb.Add((int)(minimumValue + randomValueInRange));
            }

            return listeNb;
        }
        #endregion
    }
}
