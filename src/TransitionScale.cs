using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Tweens localScale of the object's Transform, a RectTransform or a plain one.
/// </summary>
public class TransitionScale : BaseTween
{
    #region Public Variables.
	
    public Vector3 from;
    public Vector3 to;
	public float duration = 1.0f;
	public float delay;
	public bool runOnStart = true;
	public bool oneTime = true;
    public TweenType type;
    public EaseType easing;
    public UnityEvent completeAction;
    public TransitionParams[] transitionParams;

    #endregion

    #region Private Variables.

    private bool isRunning_;
	private int dir_ = 1;
    private Transform transform_;
    private float t_; // Time.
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
        transform_.localScale = Easing.changeVector3(from, to, t_, currentParam_.duration, currentParam_.easing);
		
		if((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0))
		{
            // Writes the exact end scale after easing may have passed it.
            transform_.localScale = (dir_ == 1) ? to : from;

            switch(type)
			{
			case TweenType.Once:

                isRunning_ = false;
				completeAction.Invoke();
				completeAction.RemoveAllListeners();
				
				break;
				
			case TweenType.Loop:

				t_ = (dir_ == 1) ? 0 : currentParam_.duration;
                // Loop snaps back to the start scale of its direction.
                transform_.localScale = (dir_ == 1)? from : to;
				completeAction.Invoke();
				
				break;
				
			case TweenType.PingPong:

				t_ = (dir_ == 1)? currentParam_.duration : 0;
				dir_ *= -1;
				completeAction.Invoke();
				
				break;
			} // switch.
			
			// oneTime destroys the component at the first end reached for every tween type.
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
        // Non-positive delays start immediately; positive ones wait the parameter set's delay.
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
        // -1 or an index past the array end uses the inspector settings.
        if (trIndex == -1 || trIndex >= transitionParams.Length)
        {
            currentParam_ = new TransitionParams();
            currentParam_.duration = duration;
            currentParam_.delay = delay;
            currentParam_.easing = easing;
        }

        else
            currentParam_ = transitionParams[trIndex];

        t_ = (forward) ? 0 : currentParam_.duration;

        dir_ = (forward) ? 1 : -1;

        startTransition();
    }

    /// <summary>
    /// Usefull in some cases. (not guaranteed) :)
    /// Example in loops :
    /// when calling reverse, tween will be at the same scale as begining value.
    /// </summary>
    public void resetScaleToBegin()
    {
        transform_.localScale = from;
    }
    /// <summary>
    /// Usefull in some cases. (not guaranteed) :)
    /// Example in loops :
    /// when calling forward, tween will be at the same scale as ending value.
    /// </summary>
    public void resetScaleToEnd()
    {
        transform_.localScale = to;
    }

    #endregion
}
