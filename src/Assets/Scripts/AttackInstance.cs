/// <summary>
/// Runs one use of an AttackDefinition on a CharacterView. Begin stores the view and plays the
/// definition's OnBegin animation. Update, polled each frame, raises OnActionFrame the first time
/// the animator's frame reaches actionFrame, and a latch keeps that to once per instance. End drops
/// every subscriber, so a blow that has not landed by then never fires. isCurrentAnimationPlaying
/// reads the view that Begin stored, so Begin must come first.
/// </summary>
public class AttackInstance
{
    public delegate void AttackEvent(AttackInstance attack);
    public event AttackEvent OnActionFrame;

    public AttackDefinition definition;

    CharacterView _view;
    string _currentAnimation;
    bool _actionFrameReached;

    public AttackInstance(AttackDefinition definition)
    {
        this.definition = definition;
    }

    public bool isCurrentAnimationPlaying
    {
        get
        {
            return _view.animator.IsPlaying(_currentAnimation);
        }
    }

    public void Begin(CharacterView view)
    {
        _view = view;
        TriggerAnimation(view, AttackDefinitionAnimation.TRIGGER.OnBegin);
    }

    public void Update(CharacterView view)
    {
        if (_actionFrameReached || view.animator.frame < definition.actionFrame)
            return;

        _actionFrameReached = true;
        if (OnActionFrame != null)
            OnActionFrame(this);
    }

    public void TriggerAnimation(CharacterView view, AttackDefinitionAnimation.TRIGGER trigger)
    {
        AttackDefinitionAnimation animation = definition.animations.Find(a => a.trigger == trigger);
        if (animation == null)
            return;

        _currentAnimation = animation.animation;
        view.PlayAnimation(_currentAnimation, false);
    }

    public void End(CharacterView view)
    {
        // a blow that has not landed when the attack ends never lands
        OnActionFrame = null;
    }
}
