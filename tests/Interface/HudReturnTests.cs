using System.Linq;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Tools;
using Planet.Tests.SinglePlayer;
using Xunit;

namespace Planet.Tests.Interface
{
	/// <summary>
	/// The HUD of a single-player survival world comes back on a second visit to a world in the
	/// same run.
	/// </summary>
	public class HudReturnTests
	{
		/// <summary>The HUD of the second visit gets ready, so the player is activated again.</summary>
		[Fact]
		public void AWorldOpenedAgainInTheSameRunActivatesThePlayer()
		{
			var container = GameHarness.EnterSurvivalWorld();
			WorldTests.QuitToWorldList(container);

			GameHarness.Click(WorldTests.ListItems(container).Single().gameObject);
			var state = container.Resolve<IToolsService>().ApplicationStateManager;
			Assert.True(GameHarness.RunUntil(() => state.IsOnMap(), 30), "the world did not open again");
			var player = container.Resolve<ISingleplayerPlayerHolder>().Player;
			Assert.True(GameHarness.RunUntil(() => player.IsActive, 40), "the player was not activated");
		}
	}
}
