/*
 * Places and shows the cube cursor over the block at a map position. The cursor is reshaped only
 * when the position changes; repeat calls at the same position can only switch on break progress.
 * Indestructible blocks get a placed but hidden cursor.
 */
using System.Collections.Generic;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Game
{
	public class BlockInteractionView : IBlockInteractionView
	{
		private readonly IBlockSet _blockSet;
		private readonly ICubeCursor _cubeCursor;
		private readonly IMap _map;
		private Vector3i _oldSelectPosition;

		public BlockInteractionView(ICubeCursor cubeCursor, IMap map, IBlockSet blockSet)
		{
			_cubeCursor = cubeCursor;
			_map = map;
			_blockSet = blockSet;
			_cubeCursor.Hide();
		}

		#region Implementation of IBlockInteractionView

		public void HideBlockHighlighting()
		{
			// Zero serves as the "nothing selected" marker.
			_oldSelectPosition = Vector3i.Zero;
			_cubeCursor.Hide();
		}

		public void HighlightBlock(Vector3i position, float breakTime = 1, bool showBreak = false)
		{
			var blockData = _map.GetBlockData(position);
			// Stub blocks are ignored and leave any current cursor as it is.
			if (blockData.IsStub)
				return;

			if (_oldSelectPosition != position)
			{
				var blockBase = _blockSet[(int) blockData.Id];
				if (blockBase == null)
					return;
				var bounds = blockBase.GetSelectedBoundingBox(position, blockData.Metadata);
				// Blocks with a zero-size selection box, and ids with no block entry, return here.
				// The old position is not updated.
				if (bounds.size == Vector3.zero)
					return;
				_cubeCursor.SetLocalScale(bounds.size + blockBase.DefaultCursorSize);
				_cubeCursor.SetPosition(bounds.center);
				// Resets the selected position and hides the cursor after it has been placed. The
				// position is recorded again just below, after Show.
				HideBlockHighlighting();
				if (!blockData.IsIndestructible)
					_cubeCursor.Show(showBreak, breakTime);
				_oldSelectPosition = position;
			}
			else if (showBreak && !blockData.IsIndestructible)
			{
				_cubeCursor.Show(true, breakTime);
			}
		}

		#endregion

		#region Implementation of IReleasable

		/// <summary>
		/// Hands the cursor to the caller to release.
		/// </summary>
		public IList<IReleasable> Release() { return new List<IReleasable> {_cubeCursor}; }

		#endregion
	}
}
