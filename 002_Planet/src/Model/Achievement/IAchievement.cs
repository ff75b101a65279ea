/*
 * Read-only achievement data: coin reward, parent id, current and required progress, and protocol
 * type, state and item.
 */
namespace Planet.Model.Achievement
{
    public interface IAchievement
    {
        string Id { get; }
        int CoinsReward { get; }
        string ParentId { get; }
        int Progress { get; }
        int RequiredProgress { get; }
        protocol.pTaskType Type { get; }
        protocol.pTaskState State { get; }
        protocol.pItem Item { get; }
    }
}
