/*
 * Copies the fields of a protocol task record into an achievement object: the constructor reads
 * each value once and every property has a private setter, so callers can read the values but not
 * reassign them.
 */
using protocol;

namespace Planet.Model.Achievement {
    public class Achievement : IAchievement {
        public Achievement(pTask task) {
            Id = task.id;
            CoinsReward = task.coins_reward;
            ParentId = task.parent_id;
            Progress = task.progress;
            RequiredProgress = task.required_progress;
            Type = task.type;
            State = task.state;
            // Item stays null when the task has no target item.
            Item = task.target_item == null ? null : task.target_item;
        }

        public int CoinsReward { get; private set; }

        public string Id { get; private set; }

        public string ParentId { get; private set; }

        public int Progress { get; private set; }

        public int RequiredProgress { get; private set; }

        public pTaskState State { get; private set; }

        public pTaskType Type { get; private set; }

        public pItem Item { get; private set; }
    }
}
