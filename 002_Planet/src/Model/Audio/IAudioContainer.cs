/*
 * Internal contract for a clip holder that AddClip fills slot by slot at an index. GetClip reads
 * from it, Unload releases it and Ready reports its state.
 */
using UnityEngine;

namespace Planet.Model.Audio
{
	internal interface IAudioContainer
	{
		bool Ready
		{
			get;
		}

		void AddClip(AudioClip audioClip, int index);
		AudioClip GetClip();
		void Unload();
	}
}
