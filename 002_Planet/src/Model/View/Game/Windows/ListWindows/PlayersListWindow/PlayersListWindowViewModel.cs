/*
 * Builds the players window rows. The local player comes first, then nearby enemies from the
 * shared dictionary with friends first and then by name, then far enemies not already listed.
 * InitializeModel sets the local player and UpdateModel sets the far enemies. Reset rebuilds the
 * source list and clears the cached rows, which Items then formats lazily.
 */
using System.Collections.Generic;
using System.Linq;
using Planet.Enums;
using Planet.Model.Network.Multiplayer;
using Planet.Tools;
using Planet.View.Entity;

namespace Planet.Model.View.Game.Windows.ListWindows.PlayersListWindow
{
	public class PlayersListWindowViewModel : IPlayersListWindowViewModel
	{
		private readonly Dictionary<long, IEnemyView> _enemies;
		private List<Couple<string, object>> _list;
		private long _playerId;
		private string _playerName;
		private List<EnemyInfo> _playersList;
		private long _skin;

		public List<Couple<string, object>> Items
		{
			get
			{
				if (_list != null)
					return _list;

				_list = new List<Couple<string, object>>();
				if (_playersList == null)
					return _list;

				for (var i = 0; i < _playersList.Count; i++)
				{
					// Each name gets a color-tag prefix; approved friends get their own tag, and
					// debug builds also add the row index.
					var color = PlatformDependentConstants.IsPlanetCraft
									? "[FFFFFF]"
									: "[000000]";

					var color2 = _playersList[i].FriendshipStatus == FriendshipStatus.Approved
										 ? "[009900]"
										 : color;

					if (DeviceInfo.IsDebugBuild)
						color2 += i + " ";

					_list.Add(new Couple<string, object>(color2 + _playersList[i].Name, _playersList[i]));
				}

				return _list;
			}
		}

		public PlayersListWindowViewModel(Dictionary<long, IEnemyView> enemies)
		{
			_enemies = enemies;
		}

		/// <summary>
		/// Rejects non-EnemyInfo values and the local player's own row.
		/// </summary>
		public bool IsValid(object value)
		{
			var enemy = value as EnemyInfo;
			return enemy != null && enemy.Id != _playerId;
		}

		public void Reset()
		{
			_list = null;
			_playersList = new List<EnemyInfo>
						{
							new EnemyInfo
							{
								Id = _playerId,
								Name = _playerName + " (" + LangResources.Common.You + ")",
								SkinId = _skin
							}
						};

			// Ordering by !IsFriend puts friends first, because false sorts before true.
			var sortedList = _enemies.OrderBy(f => !f.Value.Enemy.IsFriend).ThenBy(n => n.Value.Enemy.Name).ToList();
			for (var i = 0; i < sortedList.Count; i++)
				_playersList.Add(sortedList[i].Value.Enemy.Info);

			for (var i = 0; i < _farEnemies.Count; i++)
			{
				// Far enemies are matched by Id, so any already listed, including repeats within
				// _farEnemies, are skipped.
				if (_playersList.All(enemy => enemy.Id != _farEnemies[i].Id))
				{
					_playersList.Add(_farEnemies[i]);
				}
			}
		}

		public void InitializeModel(long playerId, string playerName, long skin)
		{
			_playerId   = playerId;
			_playerName = playerName;
			_skin       = skin;
		}

		private readonly List<EnemyInfo> _farEnemies = new List<EnemyInfo>();

		/// <summary>
		/// Null clears the far enemies; otherwise entries are appended without clearing. Items
		/// changes only after the next Reset.
		/// </summary>
		public void UpdateModel(List<EnemyInfo> enemyList = null)
		{
			if (enemyList == null)
			{
				_farEnemies.Clear();
				return;
			}

			foreach (var farEnemyInfo in enemyList.OrderBy((n) => n.Name))
			{
				var farEnemy = farEnemyInfo;
				// Enemies already in the nearby dictionary at the time of the call are not kept.
				if (_enemies.All(enemy => enemy.Value.Enemy.Id != farEnemy.Id))
					_farEnemies.Add(farEnemyInfo);
			}
		}
	}
}
