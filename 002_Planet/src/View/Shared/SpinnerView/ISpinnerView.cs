/*
 * Two contracts: a spinner with Start and Stop, and a spinner view with a camera and parameters
 * for a title, a wait in seconds and optional cancel text.
 */
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Shared.SpinnerView
{
    public interface ISpinner : ITestableComponent
    {
        void Start();

        void Stop();
    }

    public interface ISpinnerView : IOffsettableView
    {
        Camera Camera { get; }

        void SetParameters(string title, long waitSeconds, string cancelButtonText = null);
    }
}
