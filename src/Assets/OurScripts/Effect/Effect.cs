/// <summary>
/// Base for effects built from string arguments, run later by Execute.
/// </summary>
public abstract class Effect
{
    public abstract void Execute();

    protected Effect(string[] variables)
    {

    }
}
