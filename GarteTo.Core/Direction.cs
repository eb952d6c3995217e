/*
 * Names the two axes, X and Y, as a plain enum.
 */
namespace GarteTo.Core
{
    public enum Direction
    {
        X,
        Y
    }
}
