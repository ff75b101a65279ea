/*
 * Turns animation callbacks on a Unity object into plain C# events, so other code can react by
 * subscribing instead of adding its own component. Each public On method raises the event of the
 * same name. It does so only when that event has at least one subscriber, so a call with no
 * listeners does nothing. OnAnimatorIK does the same with the Unity IK callback.
 */
using System;
using UnityEngine;

namespace Planet.Tools
{
	public class AnimationEventHandler : MonoBehaviour
	{
		public event Action AnimatorIK;
		public event Action BowStepOne;
		public event Action BowStepTwo;
		public event Action Died;
		public event Action DrinkingEnd;
		public event Action Eat;
		public event Action Hit;
		public event Action HitTargetBlock;
		public event Action Throw;
		public event Action Walk;
		public event Action CrossbowStep1;
		public event Action CrossbowStep2;
		public event Action CrossbowStep3;

		public void OnCrossbowStep1()
		{
			if (CrossbowStep1 != null) CrossbowStep1();
		}

		public void OnCrossbowStep2()
		{
			if (CrossbowStep2 != null) CrossbowStep2();
		}

		public void OnCrossbowStep3()
		{
			if (CrossbowStep3 != null) CrossbowStep3();
		}

		public void OnBowStepOne()
		{
			if (BowStepOne != null) BowStepOne();
		}

		public void OnBowStepTwo()
		{
			if (BowStepTwo != null) BowStepTwo();
		}

		public void OnDied()
		{
			if (Died != null) Died();
		}

		public void OnDrinkingEnd()
		{
			if (DrinkingEnd != null) DrinkingEnd();
		}

		public void OnEat()
		{
			if (Eat != null) Eat();
		}

		public void OnHit()
		{
			if (Hit != null) Hit();
		}

		public void OnHitTargetBlock()
		{
			if (HitTargetBlock != null) HitTargetBlock();
		}

		public void OnThrow()
		{
			if (Throw != null) Throw();
		}

		public void OnWalk()
		{
			if (Walk != null) Walk();
		}

		/// <summary>
		/// Unity calls this during the animator's IK pass. The layer index is dropped, so
		/// subscribers cannot tell which layer triggered the call.
		/// </summary>
		void OnAnimatorIK(int layerIndex)
		{
			if (AnimatorIK != null) AnimatorIK();
		}
	}
}
