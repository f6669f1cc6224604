namespace Pelvonia.BLL.Validator
{
    /// <summary>
    /// Conversions of what is typed in the game windows' boxes.
    /// </summary>
    public static class Validationor
    {
        /// <summary>
        /// The number in the box as a byte, or 0 when the box holds none: callers pass boxes that
        /// may be empty, and a text that is not a number from 0 to 255 counts as empty. Every
        /// caller passes false as the second argument, which changes nothing here.
        /// </summary>
        public static byte ConvertIfByte(string p_text, bool p_flag)
        {
            byte p_val;
            byte.TryParse(p_text, out p_val);
            return p_val;
        }
    }
}
