namespace OUTSIDER.BusinessFacade.Combinaison
{
    /// <summary>
    /// Définition des paris Connus
    /// </summary>
    public enum Jeu
    {
        TIERCE,
        QUARTE,
        QUINTE,
        /// <summary>
        /// StatisticProvider scores AUTRES like TIERCE, reading only the first three places.
        /// </summary>
        AUTRES
    }

    /// <summary>
    /// Définition de la vue :
    /// - AuMoins (3 sur 4, 4 sur 5 ou 5 sur 7)
    /// - Strict (3 sur 3, 4 sur 4 et 5 sur 5 )
    /// - Max (tous les chevaux du pronostic sont trouvés - 3 sur 5, 4 sur 6 et 5 sur 8)
    /// - Entre : Vision Min arrivée à Max arrivée (Vision.Min=4 Vision.Max=5) pour le Quinté
    /// - aucun : pas de calcul de vue !
    /// </summary>
    public enum Vision
    {
        Au_moins=1,
        Juste=2,
        Max=3,
        Entre=4,
        Aucun=5
    }
}
