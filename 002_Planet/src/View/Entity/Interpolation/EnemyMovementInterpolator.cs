/*
 * Sizes the move buffer from the move-action interval instead of the entity-move interval, and
 * otherwise interpolates exactly as the base class does.
 */
using Planet.Service.Tools;

namespace Planet.View.Entity.Interpolation
{
	public class EnemyMovementInterpolator : EntityMovementInterpolator
	{
		public EnemyMovementInterpolator(IToolsService toolsService) : base(toolsService)
		{
		}

		protected override int MovesBufferSize
		{
			get { return CalculateMovesBufferSize(ToolsService.SetupProtocolSettings.MoveActionIntervalMilliseconds); }
		}
	}
}
