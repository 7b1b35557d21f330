/*
 * Tweens the full RGBA colour of the Image, SpriteRenderer or Text on the same object between from
 * and to. Start or start() sets currentParam_ and calls startTransition, which marks the tween
 * running either at once or after a delay via Invoke. Update moves t_ by frame time in the
 * direction of dir_, eases each channel separately and writes the result through target. At an
 * end, type picks stopping, looping or reversing, and completeAction fires.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TransitionColor : BaseTween
{
    #region Public Variables.

    public Color from = Color.white;
    public Color to = Color.white;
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

    /// <summary>
    /// Set only by startTransition or delayStart; while false, Update does nothing.
    /// </summary>
    private bool isRunning_;
    /// <summary>
    /// 1 runs t_ up toward duration (from to to), and -1 runs it down toward 0 (to back to from).
    /// </summary>
    private int dir_ = 1;
    private Image image_;
    private SpriteRenderer spRend_;
    private Text text_;
    private float t_; // Time.
    private Color temp_;
    private TransitionParams currentParam_;

    #endregion

    // Target color.
    private Color target
    {
        // Precedence is Image, then SpriteRenderer, then Text; the setter follows the same order.
        get
        {
            if (image_)
                return image_.color;
            else if (spRend_)
                return spRend_.color;
            else
                return text_.color;
        }

        set
        {
            if (image_)
                image_.color = value;
            else if (spRend_)
                spRend_.color = value;
            else
                text_.color = value;
        }
    }

    #region Unity Callbacks.

    private void Awake()
    {
        image_ = GetComponent<Image>();
        spRend_ = GetComponent<SpriteRenderer>();
        text_ = GetComponent<Text>();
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
        // All four channels are rebuilt from from and to, so whatever colour the component had
        // before is overwritten, alpha included.
        temp_.r = Easing.changeValue(from.r, to.r, t_, currentParam_.duration, currentParam_.easing);
        temp_.g = Easing.changeValue(from.g, to.g, t_, currentParam_.duration, currentParam_.easing);
        temp_.b = Easing.changeValue(from.b, to.b, t_, currentParam_.duration, currentParam_.easing);
        temp_.a = Easing.changeValue(from.a, to.a, t_, currentParam_.duration, currentParam_.easing);
        target = temp_;

        // Snapping to to or from removes the last frame's overshoot past duration or below 0; e.g.
        // t_ at 1.03 with duration 1 sets the colour to exactly to.
        if ((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0))
        {
            target = (dir_ == 1) ? to : from;

            switch (type)
            {
                case TweenType.Once:

                    isRunning_ = false;
                    completeAction.Invoke();
                    // Clearing after firing keeps a later replay from calling the listeners added
                    // from script twice.
                    completeAction.RemoveAllListeners();

                    break;

                case TweenType.Loop:

                    // The cycle restarts at the beginning of its current direction instead of
                    // turning around.
                    t_ = (dir_ == 1) ? 0 : currentParam_.duration;
                    // Loop jumps straight back to the start colour of its direction.
                    target = (dir_ == 1) ? from : to;
                    completeAction.Invoke();

                    break;

                case TweenType.PingPong:

                    // t_ is pinned to the end just reached and dir_ is flipped, so the colour runs
                    // back toward the other end.
                    t_ = (dir_ == 1) ? currentParam_.duration : 0;
                    dir_ *= -1;
                    completeAction.Invoke();

                    break;
            } // switch.

            // The component is destroyed after its first end, so with oneTime set, Loop and
            // PingPong stop after one cycle.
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
        // Zero or negative delay starts immediately; a positive one waits the parameter set's
        // delay via Invoke.
        if (currentParam_.delay <= 0)
        {
            currentParam_.delay = 0;
            isRunning_ = true;
        }

        else
            Invoke("delayStart", currentParam_.delay);
    }

    #region Public Methods.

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

        // Reverse begins at duration, so the colour runs from to back to from.
        t_ = (forward) ? 0 : currentParam_.duration;

        dir_ = (forward) ? 1 : -1;

        startTransition();
    }

    /// <summary>
    /// Usefull in some cases. (not guaranteed) :)
    /// Example in loops :
    /// when calling reverse, tween will be at the same color as begining value.
    /// </summary>
    public void resetColorToBegining()
    {
        // Sets the colour only; a running tween replaces it on its next Update.
        target = from;
    }
    /// <summary>
    /// Usefull in some cases. (not guaranteed) :)
    /// Example in loops :
    /// when calling forward, tween will be at the same color as ending value.
    /// </summary>
    public void resetColorToEnd()
    {
        target = to;
    }

    #endregion
}
