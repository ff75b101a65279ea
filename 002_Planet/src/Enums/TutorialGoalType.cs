/*
 * Tutorial goals, implicitly 0 to 9, ending with Finish.
 */
namespace Planet.Enums
{
    public enum TutorialGoalType
    {
        Movement,
        Look,
        Jump,
        Dig,
        Mine,
        Craft,
        Drop,
        Chest,
        PutBlock,
        Finish
    }
}
