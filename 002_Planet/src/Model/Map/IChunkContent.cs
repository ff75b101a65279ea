/*
 * Holds the raw data behind a chunk: blocks, biomes, height maps, rent and combat settings,
 * temperature and the protocol's open block entities. Every property has a setter. Reset and
 * Dispose are declared, and Disposing passes the content itself.
 */
using Planet.Model.Map.Block;
using protocol;
using System;
using System.Collections.Generic;

namespace Planet.Model.Map
{
	public interface IChunkContent
	{
		event Action<IChunkContent> Disposing;
		bool AroundDependDataCalculated
		{
			get;
			set;
		}
		byte AttackMobsAllowed
		{
			get;
			set;
		}
		byte[][] Biomes
		{
			get;
			set;
		}
		BlockData[] Blocks
		{
			get;
			set;
		}
		bool CanPrecipitate
		{
			get;
			set;
		}
		long DailyRentPrice
		{
			get;
			set;
		}
		short[][] HeightMap
		{
			get;
			set;
		}
		bool IsRentable
		{
			get;
			set;
		}
		List<pBlockEntity> OpenBlockEntities
		{
			get;
			set;
		}
		bool PermitsPvp
		{
			get;
			set;
		}
		short[][] PrecipitationHeightMap
		{
			get;
			set;
		}
		long RenterId
		{
			get;
			set;
		}
		long RentTimeLeft
		{
			get;
			set;
		}
		float Temperature
		{
			get;
			set;
		}
		long TTL
		{
			get;
			set;
		}
		void Dispose();
		void Reset();
	}
}
