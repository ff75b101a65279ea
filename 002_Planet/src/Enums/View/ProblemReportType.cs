/*
 * Problem report kinds 0 to 3 on an explicit int base.
 */
namespace Planet.Enums.View
{
    public enum ProblemReportType : int
    {
        General = 0,
        Update = 1,
        Auto = 2,
        Feedback = 3
    }
}
