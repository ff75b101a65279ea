// Stand-in for the game's online server: the store (shop data, purchases with coins), the daily
// bonus and the rewarded activities (payable tasks). Coins, purchases, bonus progress and accepted
// activities are kept per account in memory; in-app purchases are not answered here, the client's
// billing stand-in declines them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using protocol;

namespace GameServer
{
    /// <summary>What the server keeps of an account's store state.</summary>
    public sealed class StoreAccount
    {
        /// <summary>Product ids the account owns (skins, packs, ad removal).</summary>
        public readonly HashSet<long> Purchases = new HashSet<long>();

        /// <summary>Payable tasks already rewarded (each only once, except sponsored videos).</summary>
        public readonly HashSet<pPayableTaskType> AcceptedTasks = new HashSet<pPayableTaskType>();

        /// <summary>Days of the current daily bonus run already granted (0 to the run's length).</summary>
        public int BonusProgress;

        /// <summary>When the next daily bonus may be granted; a new account may take one at once.</summary>
        public DateTime NextBonusAt = DateTime.MinValue;
    }

    public static class StoreHandlers
    {
        public const int GlobalShopId = 0;
        public const int DailyBonusShopId = 100;
        public const int ShopVersion = 1;

        /// <summary>Coins of each day of the daily bonus run.</summary>
        public static readonly long[] DailyBonusCoins = { 50, 60, 70, 80, 90, 100, 150 };

        public static readonly TimeSpan BonusInterval = TimeSpan.FromHours(24);

        /// <summary>The coin packs sold through the platform's store (sku, price, coins).</summary>
        public static readonly pInapp[] Inapps =
        {
            new pInapp { id = 1, sku = "coins_100", is_visible = true, price = 0.99f, price_string = "$0.99", revenue_amount = 100 },
            new pInapp { id = 2, sku = "coins_600", is_visible = true, price = 4.99f, price_string = "$4.99", revenue_amount = 600 }
        };

        /// <summary>Rewarded activities offered to every account.</summary>
        public static readonly pPayableTask[] PayableTasks =
        {
            new pPayableTask { type = pPayableTaskType.SPONSORED_VIDEO, reward_coins = 10 },
            new pPayableTask { type = pPayableTaskType.COMMUNITY, reward_coins = 30, url = "http://127.0.0.1/community" }
        };

        private static readonly ConditionalWeakTable<Account, StoreAccount> States = new ConditionalWeakTable<Account, StoreAccount>();

        public static void Register(IDictionary<pMessage.Type, Handler> handlers)
        {
            handlers[pMessage.Type.GET_SHOP_DATA_ACTION] = GetShopData;
            handlers[pMessage.Type.PURCHASE_ACTION] = Purchase;
            handlers[pMessage.Type.REWARD_TASK_ACTION] = RewardTask;
        }

        public static StoreAccount StateOf(Account account)
        {
            return States.GetValue(account, a => new StoreAccount());
        }

        /// <summary>The store's part of the protocol settings: coin packs and the daily bonus shop.</summary>
        public static void AddSettings(pProtocolSettings settings)
        {
            settings.inapps.AddRange(Inapps);
            settings.dailyBonusShopId = DailyBonusShopId;
            settings.inapp_removes_ads = false;
            settings.inapp_retry_interval = 60000;
        }

        /// <summary>The store's part of the account: purchases, open rewarded activities, bonus state.</summary>
        public static void AddAccount(Account account, pUserAccount userAccount)
        {
            var state = StateOf(account);
            foreach (var productId in state.Purchases.OrderBy(id => id))
            {
                userAccount.purchases.Add(new pPurchase { product_id = productId });
            }
            foreach (var task in PayableTasks)
            {
                if (!state.AcceptedTasks.Contains(task.type))
                {
                    userAccount.payable_tasks.Add(task);
                }
            }
            userAccount.regular_bonus_progress = state.BonusProgress;
            var left = state.NextBonusAt - DateTime.UtcNow;
            userAccount.regular_bonus_time_left = left > TimeSpan.Zero ? (long) left.TotalMilliseconds : 0;
        }

        /// <summary>A skin may be worn when it is a default one or the account bought it.</summary>
        public static bool OwnsSkin(Account account, long skin)
        {
            if (skin >= 0 && skin < DefaultSkinsCount)
            {
                return true;
            }
            return FindProduct(Shop(GlobalShopId), skin, pProductType.SKIN) != null && StateOf(account).Purchases.Contains(skin);
        }

        /// <summary>The skins every account has (the client's default pack, product ids 0 to 23).</summary>
        public const int DefaultSkinsCount = 24;

        /// <summary>The items of a shop, or null for a shop that doesn't exist.</summary>
        public static List<pShopItem> Shop(int shopId)
        {
            switch (shopId)
            {
                case GlobalShopId:
                    var heroes = new pShopItem { id = 2, name = "Heroes", type = pProductType.PACK, product_id = 2, price = 700 };
                    for (var i = 0; i < DefaultSkinsCount; i++)
                    {
                        heroes.subitems.Add(new pShopItem { id = 200 + i, name = "Hero" + (i + 1), type = pProductType.SKIN, product_id = 200 + i, price = 40 });
                    }
                    return new List<pShopItem>
                    {
                        new pShopItem { id = 1, name = "RemoveAds", type = pProductType.REMOVE_ADS, product_id = 1, price = 500 },
                        heroes
                    };
                case DailyBonusShopId:
                    var days = new List<pShopItem>();
                    for (var day = 1; day <= DailyBonusCoins.Length; day++)
                    {
                        days.Add(new pShopItem { id = day, name = "Day" + day, type = pProductType.COINS, quantity = (int) DailyBonusCoins[day - 1] });
                    }
                    return days;
                default:
                    return null;
            }
        }

        private static void GetShopData(Session session, pMessage message)
        {
            var shopId = message.get_shop_data_action.shop_id;
            var items = Shop(shopId);
            if (items == null)
            {
                session.Send(Events.ActionFailed(message.type, ActionError.WrongParam));
                return;
            }
            var shopData = new pShopDataEvent { shop_id = shopId, shop_version = ShopVersion };
            shopData.shop.AddRange(items);
            session.Send(new pMessage { type = pMessage.Type.SHOP_DATA_EVENT, shop_data_event = shopData });

            // The client asks for the bonus calendar on each login: that is when a due day is granted.
            if (shopId == DailyBonusShopId && session.Account != null)
            {
                GrantDailyBonus(session, session.Account);
            }
        }

        private static void GrantDailyBonus(Session session, Account account)
        {
            var state = StateOf(account);
            var now = DateTime.UtcNow;
            if (now < state.NextBonusAt)
            {
                return;
            }
            // A missed day, or a finished run, starts the run again from its first day.
            if (state.BonusProgress >= DailyBonusCoins.Length || now - state.NextBonusAt > BonusInterval)
            {
                state.BonusProgress = 0;
            }
            var amount = DailyBonusCoins[state.BonusProgress];
            state.BonusProgress++;
            state.NextBonusAt = now + BonusInterval;
            account.Coins += amount;
            session.Send(new pMessage
            {
                type = pMessage.Type.BONUS_GRANTED_EVENT,
                bonus_granted_event = new pBonusGrantedEvent { type = pBonusType.BT_REGULAR, amount = amount }
            });
            session.Send(Events.UserAccountUpdated(account));
        }

        private static void Purchase(Session session, pMessage message)
        {
            var action = message.purchase_action;
            var account = session.Account;
            if (account == null)
            {
                PurchaseFailed(session, action, ActionError.UserNotLoggedIn);
                return;
            }
            var items = Shop(action.shop_id);
            var item = items == null ? null : FindItem(items, action.shop_item_id);
            if (item == null)
            {
                PurchaseFailed(session, action, ActionError.WrongParam);
                return;
            }
            // The client bought from an older list: it reloads the shop and tries again.
            if (action.shop_version != ShopVersion)
            {
                PurchaseFailed(session, action, ActionError.ShopIsNotCheckedOut);
                return;
            }
            if (item.type == pProductType.COINS)
            {
                PurchaseFailed(session, action, ActionError.WrongParam);
                return;
            }

            var state = StateOf(account);
            if (state.Purchases.Contains(item.product_id))
            {
                PurchaseFailed(session, action, ActionError.ITEM_ALREADY_OWNED);
                return;
            }
            if (account.Coins < item.price)
            {
                PurchaseFailed(session, action, ActionError.NotEnoughCoins);
                return;
            }

            account.Coins -= item.price;
            // A pack brings every skin in it.
            state.Purchases.Add(item.product_id);
            foreach (var subitem in item.subitems)
            {
                state.Purchases.Add(subitem.product_id);
            }
            session.Send(new pMessage
            {
                type = pMessage.Type.PURCHASE_SUCCEEDED_EVENT,
                purchase_succeeded_event = new pPurchaseSucceededEvent { shop_id = action.shop_id, shop_item_id = item.id }
            });
            session.Send(Events.UserAccountUpdated(account));
            // Achievements are a survival game's: a purchase counts while on a survival map.
            if (account.Player != null && account.Player.Room.GameMode == pGameMode.SURVIVAL)
            {
                AchievementHandlers.Count(account, pTaskType.FEATURE, 1);
            }
        }

        private static void RewardTask(Session session, pMessage message)
        {
            var account = session.Account;
            if (account == null)
            {
                session.Send(Events.ActionFailed(message.type, ActionError.UserNotLoggedIn));
                return;
            }
            var type = message.reward_task_action.task_type;
            var task = PayableTasks.FirstOrDefault(t => t.type == type);
            if (task == null)
            {
                session.Send(Events.ActionFailed(message.type, ActionError.WrongParam));
                return;
            }
            var state = StateOf(account);
            if (state.AcceptedTasks.Contains(type))
            {
                session.Send(Events.ActionFailed(message.type, ActionError.RewardedActivityAlreadyAccepted));
                return;
            }
            // No ad network stands behind the stand-in, so no sponsored video was ever watched: refused.
            if (type == pPayableTaskType.SPONSORED_VIDEO)
            {
                session.Send(Events.ActionFailed(message.type, ActionError.ConditionNotMet));
                return;
            }
            state.AcceptedTasks.Add(type);
            account.Coins += task.reward_coins;
            session.Send(new pMessage
            {
                type = pMessage.Type.REWARD_TASK_SUCCEEDED_EVENT,
                reward_task_succeeded_event = new pRewardTaskSucceededEvent { reward_coins = task.reward_coins }
            });
            session.Send(Events.UserAccountUpdated(account));
        }

        private static pShopItem FindItem(IEnumerable<pShopItem> items, long id)
        {
            foreach (var item in items)
            {
                if (item.id == id)
                {
                    return item;
                }
                var found = FindItem(item.subitems, id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static pShopItem FindProduct(IEnumerable<pShopItem> items, long productId, pProductType type)
        {
            foreach (var item in items)
            {
                if (item.product_id == productId && item.type == type)
                {
                    return item;
                }
                var found = FindProduct(item.subitems, productId, type);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static void PurchaseFailed(Session session, pPurchaseAction action, ActionError error)
        {
            session.Send(new pMessage
            {
                type = pMessage.Type.PURCHASE_FAILED_EVENT,
                purchase_failed_event = new pPurchaseFailedEvent
                {
                    error_code = error,
                    shop_id = action.shop_id,
                    shop_item_id = action.shop_item_id
                }
            });
        }
    }
}
