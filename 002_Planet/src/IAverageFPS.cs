/*
 * Contract for recording, resetting, showing and reading an average frame rate.
 */
using UnityEngine;

public interface IAverageFPS
{
	float GetAverageFPS();
	
	void Reset();
	
	void Show();
	
	void StartRecord();
	
	void StopRecord();
}
