using System.Linq;
using Xunit;

public class ScenarioReaderTests
{
    [Fact]
    public void ReadsGroupsIntoTranslatedCommandsWithCursorControl()
    {
        var reader = new TextReader("# comment\n$ S(a104); @(a, こんにちは);\n$ W(0.5); SEL();");

        var first = reader.Read().ToArray();
        var second = reader.Read().ToArray();

        Assert.Equal(new[] { typeof(CommandEraseCursor), typeof(CommandShow), typeof(CommandText) }, first.Select(c => c.GetType()));
        Assert.Equal(new[] { typeof(CommandWait), typeof(CommandSelect), typeof(CommandEraseCursor) }, second.Select(c => c.GetType()));
        Assert.Empty(reader.Read());
        Assert.Null(new CommandTranslator().Translate("XYZ(1)"));
    }
}
