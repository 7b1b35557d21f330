/*
 * Rotates the object's transform about the Z axis between the angles from and to, in degrees as
 * eulerAngles uses. Start or start() fills currentParam_ and calls startTransition, which sets
 * isRunning_ either at once or after the delay. Update advances t_ by frame time times dir_ and
 * sets eulerAngles from the eased angle. At an end it stops, restarts or reverses according to
 * type and fires completeAction; useDelayInLoop makes each new cycle wait the delay again.
 */
using UnityEngine;
using UnityEngine.Events;

public class TransitionRotate : BaseTween
{
    #region Public Variables.

    public float from = 0;
    public float to = 0;
    public float duration = 1;
    public float delay = 0;
    public bool runOnStart = true;
    public bool useDelayInLoop = false;
    public bool oneTime = true;
    public TweenType type;
    public EaseType easing;
    public UnityEvent completeAction;
    public TransitionParams[] transitionParams;

	#endregion

	#region Private Variables.

	/// <summary>
	/// Cached in Awake; Update and the reset methods use it, so they need Awake to have run.
	/// </summary>
	private Transform transform_;
	private bool isRunning_ = false;
	/// <summary>
	/// 1 runs t_ up from 0 to duration (from toward to), and -1 runs it back down.
	/// </summary>
	private int dir_ = 1;
	private float t_ = 0; // Time.
    private TransitionParams currentParam_;

	#endregion

	#region Unity Callbacks.

	private void Awake()
	{
		transform_ = this.transform;
	}

	private void Start()
	{
        if (runOnStart)
        {
            currentParam_ = new TransitionParams();
            currentParam_.duration = duration;
            currentParam_.delay = delay;
            currentParam_.easing = easing;
            startTransition();
        }
	}

	private void Update()
	{
		if(!isRunning_)
			return;
		
		t_ += Time.deltaTime * dir_;
		// Multiplying by Vector3.forward gives (0, 0, angle), so any X and Y rotation is set to
		// zero every frame.
		transform_.eulerAngles = Easing.changeValue(from, to, t_, currentParam_.duration, currentParam_.easing) * Vector3.forward;
		
		if((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0))
		{
			// Snaps to the exact end angle, dropping the last frame's overshoot of t_ past
			// duration or below 0.
			transform_.eulerAngles = (dir_ == 1)? Vector3.forward * to : Vector3.forward * from;
			
			switch(type)
			{
			case TweenType.Once:
				
				isRunning_ = false;
				completeAction.Invoke();
				// Clearing after firing keeps a replay from calling the listeners added from
				// script a second time.
				completeAction.RemoveAllListeners();
				
				break;
				
			case TweenType.Loop:

				// Loop restarts from the start angle of its current direction instead of turning
				// around.
				t_ = (dir_ == 1) ? 0 : currentParam_.duration;
				transform_.eulerAngles = (dir_ == 1)? Vector3.forward * from : Vector3.forward * to;
				completeAction.Invoke();
                // With useDelayInLoop set, running stops and startTransition waits
                // currentParam_.delay before the next cycle starts.
                if (useDelayInLoop)
                {
                    isRunning_ = false;
                    startTransition();
                }
				
				break;
				
			case TweenType.PingPong:
				
				// t_ is pinned to the end just reached and dir_ is flipped, so the rotation heads
				// back toward the other angle.
				t_ = (dir_ == 1)? currentParam_.duration : 0;
				dir_ *= -1;
				completeAction.Invoke();
                if (useDelayInLoop)
                {
                    isRunning_ = false;
                    startTransition();
                }

                break;
			} // switch.
			
			// The component is destroyed after its first end, so with oneTime set, Loop and
			// PingPong run one cycle only.
			if(oneTime)
				Destroy(this);
		}
	}

    #endregion

    private void delayStart()
    {
        isRunning_ = true;
    }
    private void startTransition()
    {
        // A positive delay waits the parameter set's delay through Invoke; zero or less starts at
        // once.
        if (currentParam_.delay <= 0)
        {
            currentParam_.delay = 0;
            isRunning_ = true;
        }

        else        
            Invoke("delayStart", currentParam_.delay);
    }

    #region Public Methods.

    public void playForward()
    {
        start(true);
    }
    public void playReverse()
    {
        start(false);
    }
    public void start(bool forward = true, int trIndex = -1)
    {
        // -1, or an index past the array, uses the inspector's duration, delay and easing; other
        // indexes pick a preset.
        if (trIndex == -1 || trIndex >= transitionParams.Length)
        {
            currentParam_ = new TransitionParams();
            currentParam_.duration = duration;
            currentParam_.delay = delay;
            currentParam_.easing = easing;
        }

        else
            currentParam_ = transitionParams[trIndex];

        // Reverse begins at duration, so the angle runs from to back to from.
        t_ = (forward) ? 0 : currentParam_.duration;

        dir_ = (forward) ? 1 : -1;

        startTransition();
    }

    /// <summary>
    /// Usefull in some cases. (not guaranteed) :)
    /// Example in loops :
    /// when calling reverse, tween will be at the same rotation as begining value.
    /// </summary>
    public void resetRotationToBegin()
    {
        // Sets the angle only; t_ and the running state are not touched.
        transform_.eulerAngles = Vector3.forward * from;
    }
    /// <summary>
    /// Usefull in some cases. (not guaranteed) :)
    /// Example in loops :
    /// when calling forward, tween will be at the same rotation as ending value.
    /// </summary>
    public void resetRotationToEnd()
    {
        transform_.eulerAngles = Vector3.forward * to;
    }

    #endregion
}
