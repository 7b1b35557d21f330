using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Moves anchoredPosition, so from and to are in the parent's anchor space, not world units.
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class TransitionMove : BaseTween
{
    #region Public Variables.

    public float duration = 1.0f;
    public Vector2 from;
    public Vector2 to;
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
    private RectTransform rectTransform_;
    private float t_; // Time.
    private TransitionParams currentParam_;

    #endregion

    #region Unity Callbacks.

    private void Awake()
    {
        rectTransform_ = GetComponent<RectTransform>();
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
        if (!isRunning_)
            return;

        t_ += Time.deltaTime * dir_;
        rectTransform_.anchoredPosition = Easing.changeVector2(from, to, t_, currentParam_.duration, currentParam_.easing);

        if ((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0))
        {
            rectTransform_.anchoredPosition = (dir_ == 1) ? to : from;

            switch (type)
            {
                case TweenType.Once:

                    isRunning_ = false;
                    // Listeners are cleared even when one throws; the exception goes on to the caller.
                    try
                    {
                        completeAction.Invoke();
                    }
                    finally
                    {
                        completeAction.RemoveAllListeners();
                    }

                    break;

                case TweenType.Loop:

                    t_ = (dir_ == 1) ? 0 : currentParam_.duration;
                    // Loop restarts from the start position of its direction.
                    rectTransform_.anchoredPosition = (dir_ == 1) ? from : to;
                    completeAction.Invoke();

                    break;

                case TweenType.PingPong:

                    t_ = (dir_ == 1) ? currentParam_.duration : 0;
                    dir_ *= -1;
                    completeAction.Invoke();

                    break;
            } // switch.

            // With oneTime set the component destroys itself at the first end reached, even when
            // looping.
            if (oneTime)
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
        // Non-positive delays start at once; a positive one waits the parameter set's delay.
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
        // -1 or an index past the array end selects the inspector settings.
        if (trIndex == -1 || trIndex >= transitionParams.Length)
        {
            currentParam_ = new TransitionParams();
            currentParam_.duration = duration;
            currentParam_.delay = delay;
            currentParam_.easing = easing;
        }

        else
            currentParam_ = transitionParams[trIndex];

        // Reverse begins at duration and counts down to zero.
        t_ = (forward) ? 0 : currentParam_.duration;

        dir_ = (forward) ? 1 : -1;

        startTransition();
    }

    /// <summary>
    /// Usefull in some cases. (not guaranteed) :)
    /// Example in loops :
    /// when calling reverse, tween will be at the same position as begining value.
    /// </summary>
    public void resetPositionToBegin()
    {
        rectTransform_.anchoredPosition = from;
    }
    /// <summary>
    /// Usefull in some cases. (not guaranteed) :)
    /// Example in loops :
    /// when calling forward, tween will be at the same position as ending value.
    /// </summary>
    public void resetPositionToEnd()
    {
        rectTransform_.anchoredPosition = to;
    }

    #endregion
}
