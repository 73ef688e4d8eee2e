using UnityEngine;


public enum TKGestureRecognizerState
{
	Possible,		 // event won't be dispatched
	Began,			 // pan gestures use this
	FailedOrEnded,	 // event will be dispatched
	RecognizedAndStillRecognizing,
	Recognized,		// synonym for Ended
};


/// <summary>
/// Down is 1 &lt;&lt; 4 = 16, so Vertical is 20 and All is 23.
/// </summary>
[System.Flags]
public enum TKSwipeDirection
{
	Left = 1 << 0,
	Right = 1 << 1,
	Up = 1 << 2,
	Down = 1 << 4,
	
	Horizontal = Left | Right,
	Vertical = Up | Down,
	All = Left | Right | Up | Down,
}
