using System.Globalization;
using Xunit;

public class CfgParserTests
{
	[Fact]
	public void ReadsTypedEntriesAndSkipsOthers()
	{
		var cfg = new CfgParser("DisplayFPS=1\r\n Music = 0 \nName=\"Bridge\"\nRatio=1\nRatio=2.5\nbroken line\na=b=c\n");	// a key given twice: the last counts
		bool fps = false, music = true;
		Assert.True(cfg.Get("DisplayFPS", ref fps));
		Assert.True(fps);
		Assert.True(cfg.Get("Music", ref music));
		Assert.False(music);
		string name = null;
		Assert.True(cfg.Get("Name", ref name));
		Assert.Equal("Bridge", name);
		float ratio = 0;
		Assert.True(cfg.Get("Ratio", ref ratio));
		Assert.Equal(2.5f, ratio);
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");	// a device with decimal commas
		try
		{
			ratio = 0;
			Assert.True(cfg.Get("Ratio", ref ratio));
			Assert.Equal(2.5f, ratio);
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
		int number = 7;
		Assert.False(cfg.Get("Ratio", ref number));
		Assert.Equal(7, number);
		Assert.False(cfg.Get("a", ref name));
		Assert.False(cfg.Get("Missing", ref fps));
	}
}

public class TabDelimitedTableReaderTests
{
	[Fact]
	public void SplitsRowsAndColumnsAndUnquotes()
	{
		var table = new TabDelimitedTableReader("id\ten\tde\r\nPLAY\t\"Say \"\"go\"\"\"\tSpielen");
		Assert.Equal(2, table.rowCount);
		Assert.Equal(new[] { "id", "en", "de" }, table.GetRow(0));
		Assert.Equal("Say \"go\"", table.GetRow(1)[1]);
		Assert.Equal("Spielen", table.GetRow(1)[2]);
	}
}

public class BridgeConstructionStackTests
{
	[Fact]
	public void UndoTakesBackAWholeGroupThenSingleSteps()
	{
		var stack = new BridgeConstructionStack();
		stack.Add(new BridgeConstructionStep());
		stack.StartGroup();
		stack.Add(new BridgeConstructionStep());
		stack.Add(new BridgeConstructionStep());
		stack.EndGroup();
		stack.Add(new BridgeConstructionStep());
		var clone = stack.Clone();

		Assert.True(stack.PerformLastStep());
		Assert.Equal(3, stack.Count);
		Assert.True(stack.PerformLastStep());
		Assert.Equal(1, stack.Count);
		Assert.True(stack.PerformLastStep());
		Assert.False(stack.PerformLastStep());
		Assert.Equal(4, clone.Count);
	}
}
