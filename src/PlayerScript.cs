/*
 * Moves the runner through a CharacterController each frame while the game is Playing. It builds
 * forward velocity on the ground, applies gravity except during the jetpack, slides the player
 * toward the target lane and clamps height. SwipeControl calls the four Swiped methods. These
 * change the lane, vertical velocity or gravity, and the next Update turns that into movement.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {

	public static PlayerScript instance;
	Transform myTransform;
	public GameObject playerFBX;
	public GameObject[] players;
	public GameObject magnetObject;
	public GameObject jetPackObject;

	public bool slideDown;
	public CharacterController controller;

	public float speed;
	public bool isGrounded;

	/// <summary>
	/// Lanes are indexes 0 to 2 into GameManager.lanePositions. Play starts in 1, the middle lane.
	/// </summary>
	internal int currentLane = 1, previousLane;
	internal float baseHeight, speedBoostDueToJetPack = 1f;
	internal int isJetPackActive;
	internal bool isRolling;

	Vector3 moveDirection = Vector3.zero;
	public float yPos;
	float gravity;
	internal bool hasJumpedFromGround;
	bool jumpJustPressed;

	void Awake () {
		instance = this;
		myTransform = transform;
	}
	void Start () {

	
		jetPackObject.SetActive(false);

		previousLane = currentLane;
		gravity = GameManager.instance.gravity;
		speed = GameManager.instance.playerStartSpeed;
	}

	void Update () {
		if (Game.gameState != Game.GameState.Playing) {
			return;
		}

		isGrounded = controller.isGrounded;
		// While flying, baseHeight follows the player even though the controller is not grounded.
		if (controller.isGrounded || PlayerPowerManager.instance.isJetpackEnabled) {
			baseHeight = myTransform.position.y;
		}
		
		// jumpJustPressed skips this rebuild for one frame. Otherwise the jump height that
		// UpSwiped added to moveDirection.y would be overwritten before the player leaves the
		// ground.
		if (controller.isGrounded && !jumpJustPressed) {
			moveDirection = new Vector3(0,isJetPackActive * 0.8f * speedBoostDueToJetPack,1 * speedBoostDueToJetPack);
			moveDirection = myTransform.TransformDirection(moveDirection);
			moveDirection *= speed;
		}

		jumpJustPressed = false;
		if(!PlayerPowerManager.instance.isJetpackEnabled) {
			moveDirection.y -= gravity * Time.deltaTime;
		}
		// Falling speed is capped at 80 units per second, even under the 1000 gravity a mid-air
		// down swipe sets.
		moveDirection.y = Mathf.Max(-80, moveDirection.y);
		
		yPos = moveDirection.y;
		controller.Move(moveDirection * Time.deltaTime);
		
		
		// Lane changes are gradual: x moves toward the target lane at playerLeftRightSpeed units
		// per second, and y and z are left as they are.
		myTransform.position = Vector3.MoveTowards(myTransform.position, new Vector3(GameManager.instance.lanePositions[currentLane], myTransform.position.y, myTransform.position.z), GameManager.instance.playerLeftRightSpeed * Time.deltaTime);
		
		// Height is kept between 0 and jetPackHeight, which also stops the jetpack climbing past
		// the coin row that UpperCoinsScript lays there.
		myTransform.position = new Vector3(myTransform.position.x, Mathf.Clamp(myTransform.position.y, 0, GameManager.instance.jetPackHeight), myTransform.position.z);
		
		// On landing after a jump, flight or mid-air roll, gravity returns to normal. The run
		// animation is replayed only if gravity was already normal; after a roll, DownSwiped has
		// already scheduled it for 0.7 s.
		if (hasJumpedFromGround && controller.isGrounded) {
			hasJumpedFromGround = false;
			if (gravity == GameManager.instance.gravity) {
				PlayerAnimationController.instance.PlayRunAnimation();
			}
			PlayerPowerManager.instance.isJetPackJustTurnedOff = false;
			gravity = GameManager.instance.gravity;
		}

	}

	internal void UpSwiped () {
		if (playerFBX.GetComponent<Animation>().IsPlaying("Flying") || PlayerPowerManager.instance.isJetPackJustTurnedOff || playerFBX.GetComponent<Animation>().IsPlaying("Roll")) {
			return;
		}
		// Jumps start only from the ground, so a second jump in mid-air is ignored.
		if (!controller.isGrounded) { return; }

		SoundFxManager.instance.jumpSound.Play();
		jumpJustPressed = true;
		moveDirection.y += GameManager.instance.jumpHeight;
		PlayerAnimationController.instance.CancelInvoke("PlayRunAnimation");
		playerFBX.GetComponent<Animation>().Play("Jump0");
		playerFBX.GetComponent<Animation>().Stop("Run"+GameManagerNew.Instance.gameStats.BikeRunAnimation);
		hasJumpedFromGround = true;
	}

	internal void DownSwiped () {
		if (playerFBX.GetComponent<Animation>().IsPlaying("Flying") || PlayerPowerManager.instance.isJetPackJustTurnedOff || playerFBX.GetComponent<Animation>().IsPlaying("Jump")) {
			return;
		}
		if (!playerFBX.GetComponent<Animation>().IsPlaying("Flying")) {
			SoundManager.Instance.oneshot.Stop();
			SoundManager.Instance.Play_OneShot(SoundManager.Instance._jumpSound);
			// A down swipe in mid-air raises gravity to 1000 to slam the player down; Update
			// restores it on landing.
			if (!controller.isGrounded) {
				gravity = 1000;
			}
			slideDown = true;
			isRolling = true;
			playerFBX.GetComponent<Animation>().Play("Roll");
			PlayerAnimationController.instance.CancelInvoke("PlayRunAnimation");
			PlayerAnimationController.instance.Invoke("PlayRunAnimation", 0.7f);
			// slideDown stays true for only 0.2 s.
			Invoke("WaitSlide", 0.2f);
		}
	}

	public void WaitSlide () {
		slideDown = false;
	}

	internal void RightSwiped () {
		// Lane 2 is the last lane, so further right swipes do nothing.
		if (currentLane == 2) {
			return;
		}
		SoundFxManager.instance.jumpSound.Play();
		previousLane = currentLane;
		currentLane ++;
		if(isGrounded) {
			playerFBX.GetComponent<Animation>().Play("StepRight");
		
			// The step animation is only shown on the ground, and it hands back to the run
			// animation after 0.2 s.
			PlayerAnimationController.instance.Invoke("PlayRunAnimation", 0.2f);
		}
	}

	internal void LeftSwiped () {
		if (currentLane == 0) {
			return;
		}
		SoundFxManager.instance.jumpSound.Play();
		previousLane = currentLane;
		currentLane --;
		if(isGrounded) {
			playerFBX.GetComponent<Animation>().Play("StepLeft");
			
			PlayerAnimationController.instance.Invoke("PlayRunAnimation", 0.2f);
		}
	}
}
