/*
 * Declares an empty Position class with no members or behavior.
 */
namespace Assets.CodeSpace.CoreSpace
{
    class Position
    {
    }
}
