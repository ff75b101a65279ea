/*
 * Spinner priority levels in ascending numeric order: None 0, Low 1, High 2.
 */
namespace Planet.Scripts.Enums.View {
    public enum SpinnerPriority {
        None,
        Low,
        High
    }
}
