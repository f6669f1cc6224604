using System.Windows.Controls;

namespace EVVOTIX.BLL.Combinaison
{
    public static class PronoPerso
    {
        /// <summary>
        /// Retourne TRUE si + d'un prono est joué
        /// </summary>
        /// <param name="p_choiProno"></param>
        /// <returns></returns>
        public static bool IsOnePronoPlay(byte[] p_choiProno)
        {
            // The result counts the entries of p_choiProno that are played.
            byte i_xProno = 0;
            for (byte i = 0; i < 7; i++)
            {
                if (p_choiProno[i] != 0) { i_xProno += 1; }
            }
            if (i_xProno > 0) { return true; }
            return false;
        }
    }
}
