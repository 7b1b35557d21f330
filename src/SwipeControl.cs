/*
 * Turns a mouse or touch press and release into one of four swipe directions and forwards it to
 * PlayerScript. Input is ignored unless the game is Playing.
 */
using UnityEngine;

public enum SwipeDirection { Left, Up, Right, Down }

public class SwipeControl : MonoBehaviour {
	// variables for touch detection
	private float touchStartingTime;
	private float touchEndingTime;
	private Vector2 touchStartingPos;
	private Vector2 touchEndingPos;
	
	// variables for swipe detection
	public float maxTimeToConsiderSwipe = 1;
	public float minDistanceToConsiderSwipe = .5f;
	void Start () {
		
	}
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			OnTouchDown();
		} else if (Input.GetMouseButtonUp(0)) {
			OnTouchUp();
		}
	}
	
	void OnTouchDown() {
		if (Game.gameState != Game.GameState.Playing) {
			return;
		}
		touchStartingTime = Time.time; // set time of mouse touch down
		touchStartingPos = Input.mousePosition; // set position of mouse touch down
	}
	
	void OnTouchUp() {
		if (Game.gameState != Game.GameState.Playing) {
			return;
		}
		touchEndingPos = Input.mousePosition;
		touchEndingTime = Time.time;
		
		// calculate distance of swipe
		float swipeDistance = Vector2.Distance(touchStartingPos, touchEndingPos);
		// Mouse positions are in pixels, so releases under 20 pixels from the press count as taps.
		// For example, (100,100) to (110,112) is about 15.6 and is ignored.
		if (swipeDistance < 20) {
			return;
		}
		float swipeTime = touchEndingTime - touchStartingTime; // distance of time from downmouse to upmouse
		
		Vector2 touchDistance = touchEndingPos - touchStartingPos;
		// Measured against left: a straight left swipe gives 0° and a straight right swipe gives
		// 180°. Whether the release is above or below the press decides between Up and Down.
		float swipeAngle = Vector2.Angle(touchDistance, -Vector2.right); // calculate the angle between the swipe and the left facing vector
		if(touchEndingPos.y > touchStartingPos.y)
		{ 
			// Example: a swipe from (100,100) to (110,200) is about 96° from left and ends higher,
			// so it counts as Up.
			if(swipeAngle >= 0 && swipeAngle < 45)
			{
				// LEFT  
				Swiped(SwipeDirection.Left);
			}
			else if(swipeAngle >= 45 && swipeAngle <135)
			{
				// UP
				Swiped(SwipeDirection.Up);
			}
			else if(swipeAngle >= 135 && swipeAngle <= 180)
			{
				// RIGHT
				Swiped(SwipeDirection.Right);
			}
			else
			{
				Debug.LogError(swipeAngle);
			}
		}
		else 
		{
			// For downward swipes the Down range begins at 67.5° rather than 45°.
			if(swipeAngle >= 0 && swipeAngle < 45)
			{
				// LEFT  
				Swiped(SwipeDirection.Left);
			}
			else if(swipeAngle >= 67.5 && swipeAngle <135)
			{
				// DOWN
				Swiped(SwipeDirection.Down);
			}
			else if(swipeAngle >= 135 && swipeAngle <= 180)
			{
				// RIGHT
				Swiped(SwipeDirection.Right);
			}
			else
			{
				Debug.LogError(swipeAngle);
			}
		}
	}
	
	void Swiped(SwipeDirection swipedDirection) {
		print (swipedDirection);
		if (swipedDirection == SwipeDirection.Up) {
			PlayerScript.instance.UpSwiped ();
		} else if (swipedDirection == SwipeDirection.Right) {
			PlayerScript.instance.RightSwiped ();
		} else if (swipedDirection == SwipeDirection.Left) {
			PlayerScript.instance.LeftSwiped ();
		} else if (swipedDirection == SwipeDirection.Down) {

			PlayerScript.instance.DownSwiped ();
		}
	}
	
}
