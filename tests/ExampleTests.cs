using System.IO;
using Xunit;

public class ExampleTests
{
	[Fact]
	public void TheStartCommandOpensTheTitleAndAnswersCommands()
	{
		// The earlier load records events that Run must skip, so the output starts with Run's own
		// "scene title".
		Play.Load("title");
		StringWriter pOut = new StringWriter();
		Program.Run(new StringReader("wait 40\ntap\nclick optionButton\nscreen\nclick startButton\npress left\nrelease left\nbogus\n"), pOut);
		string szOut = pOut.ToString();
		Assert.StartsWith("scene title", szOut);
		Assert.Contains("level (0, 0) scale 1 \"EASY\"", szOut);
		Assert.Contains("FadeBG (0, 0) scale 1 alpha 0", szOut);
		Assert.Contains("nothing was clicked: no active startButton", szOut);
		Assert.Contains("commands:", szOut);
	}
}
