/*
 * Base for scenario commands: a subclass reads its string arguments in its constructor and acts in
 * Execute.
 */
using UnityEngine;

public abstract class Command
{
    protected Command(string[] variables)
    {
        
    }

    public abstract void Execute();
}
