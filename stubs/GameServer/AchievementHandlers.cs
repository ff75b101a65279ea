// Stand-in for the game's online server: achievements (tasks grouped in categories). Each account
// keeps its own progress in memory; the server counts what it sees a player do on a survival map (a
// first purchase in the store, blocks placed and broken), tells the client each change and pays a
// finished task's reward.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using protocol;

namespace GameServer
{
    /// <summary>One task of the catalog: what is counted, how much is needed and what it pays.</summary>
    public sealed class TaskDefinition
    {
        public string Id;
        public string CategoryId;
        public pTaskType Type;
        public int Required;
        public int Reward;
    }

    /// <summary>An account's achievements: progress per task and what was finished.</summary>
    public sealed class AchievementAccount
    {
        public readonly Dictionary<string, double> Progress = new Dictionary<string, double>();
        public readonly HashSet<string> Done = new HashSet<string>();
    }

    public static class AchievementHandlers
    {
        public static readonly string[] Categories = { "newbie", "builder" };

        /// <summary>Of the task types the client shows (it draws each type with its own picture).</summary>
        public static readonly TaskDefinition[] Tasks =
        {
            new TaskDefinition { Id = "first_purchase", CategoryId = "newbie", Type = pTaskType.FEATURE, Required = 1, Reward = 20 },
            new TaskDefinition { Id = "place_10", CategoryId = "builder", Type = pTaskType.BLOCK_PLACED, Required = 10, Reward = 10 },
            new TaskDefinition { Id = "dig_10", CategoryId = "builder", Type = pTaskType.DIG, Required = 10, Reward = 10 }
        };

        private static readonly ConditionalWeakTable<Account, AchievementAccount> States = new ConditionalWeakTable<Account, AchievementAccount>();

        public static AchievementAccount StateOf(Account account)
        {
            return States.GetValue(account, a => new AchievementAccount());
        }

        /// <summary>The player's own achievements, sent with the player when it joins a map.</summary>
        public static void AddAchievements(Account account, pPlayer player)
        {
            var achievements = new pAchievements();
            foreach (var category in Categories)
            {
                achievements.achievements.Add(CategoryTask(account, category));
            }
            foreach (var task in Tasks)
            {
                achievements.achievements.Add(ToTask(account, task));
            }
            player.achievements = achievements;
        }

        /// <summary>
        /// Counts an amount of something the player did; a task whose whole count is reached is
        /// done and pays its coins. Whole steps of progress are told to the client as they come.
        /// </summary>
        public static void Count(Account account, pTaskType type, double amount)
        {
            var state = StateOf(account);
            foreach (var task in Tasks)
            {
                if (task.Type != type || state.Done.Contains(task.Id))
                {
                    continue;
                }
                double before;
                state.Progress.TryGetValue(task.Id, out before);
                var after = Math.Min(before + amount, task.Required);
                state.Progress[task.Id] = after;
                if ((int) after == (int) before)
                {
                    continue;
                }
                var finished = after >= task.Required;
                if (finished)
                {
                    state.Done.Add(task.Id);
                    account.Coins += task.Reward;
                }
                Send(account, TaskUpdated(ToTask(account, task)));
                if (finished)
                {
                    if (Tasks.Where(t => t.CategoryId == task.CategoryId).All(t => state.Done.Contains(t.Id)))
                    {
                        Send(account, TaskUpdated(CategoryTask(account, task.CategoryId)));
                    }
                    Send(account, Events.UserAccountUpdated(account));
                }
            }
        }

        private static pTask CategoryTask(Account account, string category)
        {
            var state = StateOf(account);
            var done = Tasks.Where(t => t.CategoryId == category).All(t => state.Done.Contains(t.Id));
            return new pTask { id = category, is_category = true, state = done ? pTaskState.DONE : pTaskState.ACTIVE };
        }

        private static pTask ToTask(Account account, TaskDefinition task)
        {
            var state = StateOf(account);
            double progress;
            state.Progress.TryGetValue(task.Id, out progress);
            return new pTask
            {
                id = task.Id,
                parent_id = task.CategoryId,
                type = task.Type,
                state = state.Done.Contains(task.Id) ? pTaskState.DONE : pTaskState.ACTIVE,
                coins_reward = task.Reward,
                progress = (int) progress,
                required_progress = task.Required
            };
        }

        private static pMessage TaskUpdated(pTask task)
        {
            return new pMessage
            {
                type = pMessage.Type.TASK_UPDATED_EVENT,
                task_updated_event = new pTaskUpdatedEvent { task = task }
            };
        }

        private static void Send(Account account, pMessage message)
        {
            account.Session?.Send(message);
        }
    }
}
