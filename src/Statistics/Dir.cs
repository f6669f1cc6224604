/*
 * Two-value direction enum, UP or DOWN, with no other members.
 */
namespace EVVOTIX.Statistics
{
    public enum Dir
    {
        UP, DOWN
    }}
