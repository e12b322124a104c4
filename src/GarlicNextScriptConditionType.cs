/// <summary>
/// What moves a cutscene on to its next cut: any key (a tap), or an event script that calls
/// GarlicCutsceneController.PrintNextScript itself.
/// </summary>
public enum GarlicNextScriptConditionType
{
    AnyKeyDown,
    Event,
}
