/*
 * Reuses the build input event's behavior and changes only the reported event type to dig start.
 */
using System;

namespace Planet.Service.UserInput.Benchmark
{
	public class OnDigStartInputEvent : OnBuildInputEvent
	{
		protected override InputEventType Type => InputEventType.OnDigStart;
	}
}
