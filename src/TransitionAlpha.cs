/*
 * Fades the alpha of whichever Image, SpriteRenderer, Text or CanvasGroup is on the same object,
 * leaving its colour channels as they are. Start or start() fills currentParam_ and calls
 * startTransition, which sets isRunning_ either at once or after the delay through Invoke. Update
 * then advances t_ each frame and writes the eased alpha through the target property. When t_
 * reaches an end, the type field decides whether to stop, restart or reverse, and completeAction
 * fires each time an end is reached.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TransitionAlpha : BaseTween
{
    #region Public Variables.

    public float from = 1.0f;
    public float to;
    public float duration = 1.0f;
    public float delay;
    public bool runOnStart = true;
    public bool useDelayInLoop;
    public bool oneTime = true;
    public TweenType type;
    public EaseType easing;
    public UnityEvent completeAction;
    public TransitionParams[] transitionParams;

    #endregion

    #region Private Variables.

    private bool isRunning_;
    /// <summary>
    /// Direction of travel: 1 runs t_ up from 0 to duration (from toward to), and -1 runs it down
    /// (to toward from).
    /// </summary>
    private int dir_ = 1;
    private Image image_;
    private SpriteRenderer spRend_;
    private Text text_;
    private CanvasGroup canvasGroup_;
    /// <summary>
    /// Elapsed time inside the current cycle, brought back within 0 to duration by the end handling
    /// in Update.
    /// </summary>
    private float t_; // Time.
    private Color temp_;
    /// <summary>
    /// Null until Start or start() assigns it; Update reads it only after isRunning_ is set, which
    /// happens only once this is assigned.
    /// </summary>
    private TransitionParams currentParam_;

    #endregion

    // Target color.
    private Color target
    {
        // The first component found in the order Image, SpriteRenderer, Text wins; a CanvasGroup
        // is read only when none of those exist, as black with its alpha.
        get
        {
            if (image_)
                return image_.color;
            else if (spRend_)
                return spRend_.color;
            else if (text_)
                return text_.color;

            return new Color(0, 0, 0, canvasGroup_.alpha);
        }

        set
        {
            // Uses the same priority as the getter; a CanvasGroup takes only the alpha of the
            // value.
            if (image_)
                image_.color = value;
            else if (spRend_)
                spRend_.color = value;
            else if (text_)
                text_.color = value;
            else
                canvasGroup_.alpha = value.a;
        }
    }

    #region Unity Callbacks.

    private void Awake()
    {
        // All four are looked up so the target property can pick one; any that are missing stay
        // null.
        image_ = GetComponent<Image>();

        text_ = GetComponent<Text>();
        spRend_ = GetComponent<SpriteRenderer>();
        canvasGroup_ = GetComponent<CanvasGroup>();
    }

    private void Start()
    {
        // Runs forward only, relying on t_ and dir_ still holding their initial 0 and 1.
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
        // Reading the current colour first keeps RGB untouched, so only alpha changes.
        temp_ = target;
        temp_.a = Easing.changeValue(from, to, t_, currentParam_.duration, currentParam_.easing);
        target = temp_;

        // t_ usually overshoots, so alpha is snapped to the exact end; e.g. with duration 1, t_
        // 0.98 plus a 0.05 frame gives 1.03, and alpha is set to to.
        if ((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0))
        {
            temp_ = target;
            temp_.a = (dir_ == 1) ? to : from;
            target = temp_;

            switch (type)
            {
                case TweenType.Once:

                    isRunning_ = false;
                    completeAction.Invoke();
                    // Listeners are cleared after firing, so a later replay does not call the ones
                    // added from script a second time.
                    completeAction.RemoveAllListeners();

                    break;

                case TweenType.Loop:

                    // Restarts the cycle from the beginning of the current direction, so the alpha
                    // jumps back rather than reversing.
                    t_ = (dir_ == 1) ? 0 : currentParam_.duration;
                    temp_ = target;
                    temp_.a = (dir_ == 1) ? from : to;
                    target = temp_;
                    completeAction.Invoke();
                    // With useDelayInLoop set, running stops and startTransition waits
                    // currentParam_.delay again before the next cycle.
                    if (useDelayInLoop)
                    {
                        isRunning_ = false;
                        startTransition();
                    }

                    break;

                case TweenType.PingPong:

                    // t_ is pinned to the end just reached and dir_ is flipped, so the next frames
                    // run back toward the other end.
                    t_ = (dir_ == 1) ? currentParam_.duration : 0;
                    dir_ *= -1;
                    completeAction.Invoke();
                    if (useDelayInLoop)
                    {
                        isRunning_ = false;
                        startTransition();
                    }

                    break;
            } // switch.

            // Destroy removes this component after the first end is reached, so with oneTime set,
            // Loop and PingPong also run just one cycle.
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
        // A non-positive delay is clamped to zero and starts at once; otherwise the wait uses
        // currentParam_.delay.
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
        // -1, or an index past the array, falls back to the inspector's duration, delay and
        // easing; other indexes pick a preset.
        if (trIndex == -1 || trIndex >= transitionParams.Length)
        {
            currentParam_ = new TransitionParams();
            currentParam_.duration = duration;
            currentParam_.delay = delay;
            currentParam_.easing = easing;
        }

        else
            currentParam_ = transitionParams[trIndex];

        // Reverse starts at the far end, so alpha goes from to back to from.
        t_ = (forward) ? 0 : currentParam_.duration;

        dir_ = (forward) ? 1 : -1;

        startTransition();
    }

    /// <summary>
    /// Usefull in some cases. (not guaranteed) :)
    /// Example in loops :
    /// when calling reverse, tween will be at the same alpha as begining value.
    /// </summary>
    public void resetAlphaToBegin()
    {
        // Only the alpha is set; t_, dir_ and isRunning_ stay as they are, so a running tween
        // overwrites it on its next frame.
        temp_ = target;
        temp_.a = from;
        target = temp_;
    }
    /// <summary>
    /// Usefull in some cases. (not guaranteed) :)
    /// Example in loops :
    /// when calling forward, tween will be at the same alpha as ending value.
    /// </summary>
    public void resetAlphaToEnd()
    {
        temp_ = target;
        temp_.a = to;
        target = temp_;
    }

    #endregion
}
