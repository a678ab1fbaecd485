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
            var randomNumber = new byte[4 * (maximumValue - minimumValue + 1)];
            _generator.GetBytes(randomNumber);

            List<int> listeNb = new List<int>();

            for (var i = 0; i < randomNumber.Length; i += 4)
            {
                var range = (uint)(maximumValue - minimumValue + 1);
                // Four bytes give a number below 2^32. The last 2^32 mod range numbers do not
                // fill a whole block of range values, so such a number is drawn again and every
                // value of the range stays equally likely.
                var excess = (uint.MaxValue % range + 1) % range;
                var asUInt = BitConverter.ToUInt32(randomNumber, i);
                while (asUInt > uint.MaxValue - excess)
                {
                    var redraw = new byte[4];
                    _generator.GetBytes(redraw);
                    asUInt = BitConverter.ToUInt32(redraw, 0);
                }
                // Example: minimum 1, maximum 6, number 128: 128 mod 6 is 2, value 3.
                var randomValueInRange = asUInt % range;
                listeNb.Add((int)(minimumValue + randomValueInRange));
            }

            return listeNb;
        }
        #endregion
    }
}
