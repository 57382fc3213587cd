/*
 * Enums that configure tweens: play direction, the input event that triggers one, and enable or
 * disable conditions. Direction and DisableCondition use the values -1, 0 and 1, with zero for the
 * neutral member.
 */
namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1
    }

    /// <summary>
    /// Determines what triggers the tween.
    /// </summary>

    public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse
    }

    /// <summary>
    /// Its reverse and forward members have the same numbers as Direction.Reverse and
    /// Direction.Forward.
    /// </summary>
    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1
    }


    public enum EnableCondition
    {
        DoNothing,
        EnableThenPlay
    }
}
