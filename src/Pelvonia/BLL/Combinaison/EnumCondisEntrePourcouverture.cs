namespace Pelvonia.BLL.Combinaison
{
    /// <summary>
    /// Condition of the press coverage, in the order of the "vision presse" choices: at least,
    /// exactly, at most, or between the two numbers given (the only choice that shows the "et"
    /// box). The index that follows them (4) counts no number.
    /// </summary>
    public enum EnumCondisEntrePourcouverture
    {
        superieur = 0,
        equal = 1,
        inferieur = 2,
        entre = 3
    }
}
